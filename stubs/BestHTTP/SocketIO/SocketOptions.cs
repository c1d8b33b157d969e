// Stand-in for the HTTP library's socket.io connection options (written from the game's calls).
namespace BestHTTP.SocketIO
{
	public class SocketOptions
	{
		/// <summary>
		/// When true (the default) the manager opens its connection as soon as it is made; when
		/// false the caller registers its handlers first and then calls SocketManager.Open.
		/// </summary>
		public bool AutoConnect = true;
	}
}
