// Stand-in for the HTTP library's socket.io manager: Engine.IO v3 over a plain WebSocket, events handed to the main thread (written from the game's chat calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BestHTTP.SocketIO
{
	/// <summary>
	/// One connection to a socket.io server (Engine.IO protocol 3, WebSocket transport only), with
	/// its root socket. The connection runs on worker threads: it answers the open packet by pinging
	/// at the server's interval and queues every packet for the main thread, where the socket's
	/// handlers are called. A connection that fails or breaks is reported to the Error handlers.
	/// </summary>
	public class SocketManager
	{
		/// <summary>
		/// How long Close waits for the closing handshake before it drops the connection.
		/// </summary>
		static readonly TimeSpan CloseWait = TimeSpan.FromSeconds(2);

		readonly Uri webSocketUri;
		readonly Channel<string> outgoing = Channel.CreateUnbounded<string>();
		CancellationTokenSource cancel;
		bool closed;

		public Socket Socket { get; private set; }

		/// <summary>
		/// The address is the server's socket.io path, e.g. http://host:port/socket.io/; http gives
		/// ws and https gives wss.
		/// </summary>
		public SocketManager(Uri uri, SocketOptions options)
		{
			UriBuilder builder = new UriBuilder(UnityEngine.Engine.Resolve(uri));
			builder.Scheme = uri.Scheme == Uri.UriSchemeHttps ? "wss" : "ws";
			builder.Query = "EIO=3&transport=websocket";
			webSocketUri = builder.Uri;

			Socket = new Socket(this);

			if (options.AutoConnect)
				Open();
		}

		/// <summary>
		/// Starts connecting; the socket's "connect" handlers run when the server accepts it.
		/// </summary>
		public void Open()
		{
			if (cancel != null || closed)
				return;

			MainThreadCallbacks.CheckInstance();
			cancel = new CancellationTokenSource();
			CancellationToken token = cancel.Token;
			Task.Run(() => Run(token));
		}

		/// <summary>
		/// Closes the connection; no handler runs for it afterwards, and packets still queued are
		/// dropped.
		/// </summary>
		public void Close()
		{
			closed = true;
			Socket.IsOpen = false;
			outgoing.Writer.TryComplete();
			if (cancel != null)
				cancel.CancelAfter(CloseWait);
		}

		internal void Send(string text)
		{
			outgoing.Writer.TryWrite(text);
		}

		async Task Run(CancellationToken token)
		{
			using (ClientWebSocket webSocket = new ClientWebSocket())
			{
				try
				{
					await webSocket.ConnectAsync(webSocketUri, token);
					Task sending = SendLoop(webSocket, token);
					try
					{
						await ReceiveLoop(webSocket, token);
					}
					finally
					{
						// Ends the send loop (which then closes its side) and the ping loop.
						outgoing.Writer.TryComplete();
					}
					await sending;
					if (!token.IsCancellationRequested)
						Post(new Packet(SocketIOEventTypes.Disconnect, "disconnect"));
				}
				catch (Exception ex)
				{
					if (!token.IsCancellationRequested)
						Post(new Packet(SocketIOEventTypes.Error, null), ex.Message);
				}
			}
		}

		/// <summary>
		/// Sends the queued texts in order; once the queue is completed (by Close, or when the
		/// server ended the connection) it closes its side.
		/// </summary>
		async Task SendLoop(ClientWebSocket webSocket, CancellationToken token)
		{
			ChannelReader<string> reader = outgoing.Reader;
			while (await reader.WaitToReadAsync(token))
			{
				string text;
				while (reader.TryRead(out text))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					await webSocket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, token);
				}
			}

			if (webSocket.State == WebSocketState.Open || webSocket.State == WebSocketState.CloseReceived)
				await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, token);
		}

		async Task ReceiveLoop(ClientWebSocket webSocket, CancellationToken token)
		{
			byte[] buffer = new byte[8192];
			MemoryStream message = new MemoryStream();

			while (webSocket.State == WebSocketState.Open || webSocket.State == WebSocketState.CloseSent)
			{
				WebSocketReceiveResult result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
				if (result.MessageType == WebSocketMessageType.Close)
					return;

				message.Write(buffer, 0, result.Count);
				if (!result.EndOfMessage)
					continue;

				string text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
				message.SetLength(0);

				if (result.MessageType == WebSocketMessageType.Text && text.Length > 0)
					OnEngineIOPacket(text, token);
			}
		}

		/// <summary>
		/// Engine.IO packets: 0 open (JSON with pingInterval in ms), 2 ping, 3 pong, 4 message (a
		/// socket.io packet).
		/// </summary>
		void OnEngineIOPacket(string text, CancellationToken token)
		{
			switch (text[0])
			{
			case '0':
				JToken pingInterval = ParseJson(text.Substring(1))["pingInterval"];
				int interval = pingInterval != null ? (int)pingInterval : 25000;
				Task.Run(() => PingLoop(interval, token));
				break;
			case '2':
				Send("3" + text.Substring(1));
				break;
			case '4':
				OnSocketIOPacket(text.Substring(1));
				break;
			}
		}

		/// <summary>
		/// Pings until the send queue is completed at the connection's end.
		/// </summary>
		async Task PingLoop(int interval, CancellationToken token)
		{
			try
			{
				do
				{
					await Task.Delay(interval, token);
				}
				while (outgoing.Writer.TryWrite("2"));
			}
			catch (OperationCanceledException)
			{
			}
		}

		/// <summary>
		/// A socket.io packet: its type digit, then for another namespace "/name," (not used here,
		/// skipped), an optional ack id, then the JSON data.
		/// </summary>
		void OnSocketIOPacket(string text)
		{
			if (text.Length == 0 || (text.Length > 1 && text[1] == '/'))
				return;

			int pos = 1;
			while (pos < text.Length && char.IsDigit(text[pos]))
				++pos;
			string data = text.Substring(pos);

			switch ((SocketIOEventTypes)(text[0] - '0'))
			{
			case SocketIOEventTypes.Connect:
				Post(new Packet(SocketIOEventTypes.Connect, "connect"));
				break;
			case SocketIOEventTypes.Disconnect:
				Post(new Packet(SocketIOEventTypes.Disconnect, "disconnect"));
				break;
			case SocketIOEventTypes.Event:
				JArray array = (JArray)ParseJson(data);
				object[] args = new object[array.Count - 1];
				for (int i = 1; i < array.Count; ++i)
					args[i - 1] = ToPlain(array[i]);
				Post(new Packet(SocketIOEventTypes.Event, (string)array[0]), args);
				break;
			case SocketIOEventTypes.Error:
				Post(new Packet(SocketIOEventTypes.Error, null), data.Length > 0 ? ToPlain(ParseJson(data)) : null);
				break;
			}
		}

		/// <summary>
		/// Queues the packet for the main thread, where the socket's state follows it and its
		/// handlers run, unless the manager was closed by then.
		/// </summary>
		void Post(Packet packet, params object[] args)
		{
			MainThreadCallbacks.Enqueue(delegate
			{
				if (closed)
					return;

				if (packet.SocketIOEvent == SocketIOEventTypes.Connect)
					Socket.IsOpen = true;
				else if (packet.SocketIOEvent != SocketIOEventTypes.Event)
					Socket.IsOpen = false;
				Socket.Dispatch(packet, args);
			});
		}

		/// <summary>
		/// Strings that look like dates stay strings, as they came.
		/// </summary>
		static JToken ParseJson(string text)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(text)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				return JToken.ReadFrom(reader);
			}
		}

		static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
			case JTokenType.Object:
				Dictionary<string, object> members = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
					members[property.Name] = ToPlain(property.Value);
				return members;
			case JTokenType.Array:
				List<object> items = new List<object>();
				foreach (JToken item in (JArray)token)
					items.Add(ToPlain(item));
				return items;
			default:
				return ((JValue)token).Value;
			}
		}
	}
}
