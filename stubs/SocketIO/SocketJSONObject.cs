// Stand-in for the JSON object of the socket.io client for Unity (named SocketJSONObject in this
// project): the object the scripts build (AddField, Add) and read (GetField, indexers, Count, str),
// with ToString giving its JSON text. It hands on to Newtonsoft.Json. Only the members src/ calls.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SocketJSONObject
{
	public enum Type
	{
		OBJECT,
		ARRAY
	}

	readonly JToken token;

	public SocketJSONObject(Type t)
	{
		token = t == Type.OBJECT ? (JToken)new JObject() : new JArray();
	}

	SocketJSONObject(JToken token)
	{
		this.token = token;
	}

	// The socket stand-in reads what arrives (JSON text) with this.
	internal static SocketJSONObject Parse(string json)
	{
		return new SocketJSONObject(JToken.Parse(json));
	}

	static SocketJSONObject Wrap(JToken t)
	{
		return t == null ? null : new SocketJSONObject(t);
	}

	// The text of a string value; null for any other kind, as in the original.
	public string str
	{
		get { return token.Type == JTokenType.String ? (string)token : null; }
	}

	// Fields of an object or elements of an array; -1 for a plain value.
	public int Count
	{
		get { return token is JContainer c ? c.Count : -1; }
	}

	// An array's element, or an object's field value in order.
	public SocketJSONObject this[int index]
	{
		get
		{
			JToken t = token is JObject o ? o.Properties().ElementAt(index).Value : token[index];
			return Wrap(t);
		}
	}

	public SocketJSONObject this[string index]
	{
		get { return GetField(index); }
	}

	// null when this is not an object or has no such field.
	public SocketJSONObject GetField(string name)
	{
		return token is JObject o ? Wrap(o[name]) : null;
	}

	public void AddField(string name, string val)
	{
		((JObject)token)[name] = val;
	}

	// The child is held, not copied: adding to it afterwards shows in this object too.
	public void AddField(string name, SocketJSONObject obj)
	{
		((JObject)token)[name] = obj.token;
	}

	public void Add(string val)
	{
		((JArray)token).Add(val);
	}

	public void Add(int val)
	{
		((JArray)token).Add(val);
	}

	public override string ToString()
	{
		return token.ToString(Formatting.None);
	}
}
