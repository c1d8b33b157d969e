// Plain stand-in of the game's chat server: socket.io (Engine.IO 3) over WebSocket.
using System.Net.WebSockets;
using System.Threading.Tasks;

namespace GameServer
{
	public class ChatServer
	{
		readonly Packets packets;

		public ChatServer(Packets packets)
		{
			this.packets = packets;
		}

		public Task Run(WebSocket socket)
		{
			return Task.CompletedTask;
		}

		public void CloseAll()
		{
		}
	}
}
