// Stand-in for the socket.io client for Unity's SocketIO.SocketIOComponent. There is no network:
// the component connects (in Awake) to the in-process game-server stand-in (GameServer.I), Emit hands
// it the event's JSON text, and whatever the server sends back or pushes is queued and handed to the
// handlers registered with On in the next Update, as the real component does. Close disconnects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocketIO
{
	public class SocketIOComponent : MonoBehaviour
	{
		readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
		readonly Queue<KeyValuePair<string, string>> eventQueue = new Queue<KeyValuePair<string, string>>();
		[NonSerialized] bool connected;

		void Awake()
		{
			connected = true;
			GameServer.I.Connect(Deliver);
		}

		public void Close()
		{
			if (!connected)
			{
				return;
			}
			connected = false;
			GameServer.I.Disconnect(Deliver);
		}

		public void On(string ev, Action<SocketIOEvent> callback)
		{
			if (!handlers.ContainsKey(ev))
			{
				handlers[ev] = new List<Action<SocketIOEvent>>();
			}
			handlers[ev].Add(callback);
		}

		// Nothing is sent while closed (the real socket drops it too).
		public void Emit(string ev, SocketJSONObject data)
		{
			if (!connected)
			{
				Debug.LogWarning("SocketIO: not connected, dropped " + ev);
				return;
			}
			GameServer.I.Receive(ev, data.ToString(), Deliver);
		}

		// The server's side of the connection: an event name and its JSON text.
		void Deliver(string ev, string json)
		{
			eventQueue.Enqueue(new KeyValuePair<string, string>(ev, json));
		}

		// Only what had arrived before this frame's Update is handed on; answers to emits made by
		// the handlers wait for the next frame.
		void Update()
		{
			for (int n = eventQueue.Count; n > 0; n--)
			{
				KeyValuePair<string, string> e = eventQueue.Dequeue();
				List<Action<SocketIOEvent>> list;
				if (!handlers.TryGetValue(e.Key, out list))
				{
					continue;
				}
				SocketIOEvent ev = new SocketIOEvent(e.Key, SocketJSONObject.Parse(e.Value));
				foreach (Action<SocketIOEvent> handler in list.ToArray())
				{
					handler(ev);
				}
			}
		}
	}
}
