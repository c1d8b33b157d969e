// Stand-in for the HTTP library's socket.io event handler delegate (written from the game's chat handlers).
namespace BestHTTP.SocketIO
{
	/// <summary>
	/// Called on the main thread with the socket, the packet that carried the event and the event's
	/// arguments decoded from JSON (objects as IDictionary&lt;string, object&gt;, arrays as lists,
	/// whole numbers as long, other numbers as double, strings, bools, null).
	/// </summary>
	public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}
