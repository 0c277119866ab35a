// Stand-in for the socket.io client for Unity's SocketIO.SocketIOEvent: an arrived event, its name
// and its JSON data.
namespace SocketIO
{
	public class SocketIOEvent
	{
		public string name;
		public SocketJSONObject data;

		public SocketIOEvent(string name, SocketJSONObject data)
		{
			this.name = name;
			this.data = data;
		}
	}
}
