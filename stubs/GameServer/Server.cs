// Plain stand-in of the game's server: HTTP on 127.0.0.1 for the game's packets and the chat server's socket.io path, started in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// One server: POST to Url carries the game's packets, ChatUrl is the chat server (socket.io
	/// under /socket.io/ on the same port). The packets of a logged-in lord are read and answered
	/// under the session key of its login (see SessionKey); the user_index header names the lord.
	/// A packet under any other key (the client's default key, which this server does not hold) is
	/// answered with ERROR_INVALID_PACKET in the clear, which the client cannot decrypt either.
	/// </summary>
	public class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly ChatServer chat;

		public Packets Packets { get; private set; }

		/// <summary>
		/// e.g. http://127.0.0.1:5123, the value for NetworkDefine.urlGameServer.
		/// </summary>
		public string Url { get; private set; }

		/// <summary>
		/// The value for NetworkDefine.urlChatServer (which adds /socket.io/ itself); the same as Url.
		/// </summary>
		public string ChatUrl { get { return Url; } }

		public int Port { get; private set; }

		public Server()
		{
			Packets = new Packets();
			chat = new ChatServer(Packets);
		}

		/// <summary>
		/// Starts listening on 127.0.0.1 at the port, or at a free one when it is 0.
		/// </summary>
		public void Start(int port)
		{
			Port = port != 0 ? port : FreePort();
			Url = "http://127.0.0.1:" + Port;
			Packets.ChatPort = Port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			_ = Task.Run(AcceptLoop);
		}

		public void Stop()
		{
			if (listener.IsListening)
				listener.Stop();
			chat.CloseAll();
		}

		public void Dispose()
		{
			Stop();
			listener.Close();
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		async Task AcceptLoop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		async Task Serve(HttpListenerContext context)
		{
			try
			{
				if (context.Request.IsWebSocketRequest && context.Request.Url.AbsolutePath.StartsWith("/socket.io/"))
				{
					HttpListenerWebSocketContext socket = await context.AcceptWebSocketAsync(null);
					await chat.Run(socket.WebSocket);
				}
				else if (context.Request.HttpMethod == "POST")
				{
					MemoryStream body = new MemoryStream();
					await context.Request.InputStream.CopyToAsync(body);
					byte[] answer = Deflate.Compress(AnswerWire(context.Request.Headers["user_index"], body.ToArray()));
					context.Response.ContentType = "application/octet-stream";
					context.Response.ContentLength64 = answer.Length;
					await context.Response.OutputStream.WriteAsync(answer, 0, answer.Length);
					context.Response.Close();
				}
				else
				{
					context.Response.StatusCode = 404;
					context.Response.Close();
				}
			}
			catch (Exception)
			{
				context.Response.Abort();
			}
		}

		/// <summary>
		/// The deflated body decrypted with the session key of the lord in the user_index header,
		/// answered and encrypted again; the answer in the clear when it can't be read.
		/// </summary>
		string AnswerWire(string userIndex, byte[] body)
		{
			long lordIdx;
			Session session = long.TryParse(userIndex, out lordIdx) ? Packets.SessionOf(lordIdx) : null;
			string request = null;
			if (session != null)
			{
				try
				{
					request = session.Key.Decrypt(Deflate.Uncompress(body));
				}
				catch (Exception)
				{
					request = null;
				}
			}

			if (request == null)
				return Packets.Unreadable();
			return session.Key.Encrypt(Packets.Answer(request));
		}
	}
}
