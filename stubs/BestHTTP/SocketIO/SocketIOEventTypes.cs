// Stand-in for the HTTP library's socket.io packet kinds (written from the game's calls and the socket.io wire format).
namespace BestHTTP.SocketIO
{
	/// <summary>
	/// The socket.io packet types, numbered as on the wire ("40" connect, "41" disconnect, "42"
	/// event, "44" error). A handler registered for a type is called for every packet of it.
	/// </summary>
	public enum SocketIOEventTypes
	{
		Connect = 0,
		Disconnect = 1,
		Event = 2,
		Error = 4,
	}
}
