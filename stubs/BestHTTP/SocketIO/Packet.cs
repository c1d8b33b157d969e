// Stand-in for the HTTP library's socket.io packet (written from the game's chat handlers and the socket.io wire format).
namespace BestHTTP.SocketIO
{
	/// <summary>
	/// One socket.io packet as it came from the server: its type and, for events, the event name.
	/// Connect and disconnect packets carry the names "connect" and "disconnect"; an error packet
	/// (or a broken connection) has no name, so it reaches only the handlers of the Error type,
	/// not those of an event called "error".
	/// </summary>
	public class Packet
	{
		internal readonly SocketIOEventTypes SocketIOEvent;

		public string EventName { get; private set; }

		internal Packet(SocketIOEventTypes type, string eventName)
		{
			SocketIOEvent = type;
			EventName = eventName;
		}
	}
}
