// Stand-in for the HTTP library's socket.io socket (namespace "/"): handlers by event name or packet type, and Emit (written from the game's chat calls).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BestHTTP.SocketIO
{
	public class Socket
	{
		readonly SocketManager manager;
		readonly Dictionary<string, List<SocketIOCallback>> eventHandlers = new Dictionary<string, List<SocketIOCallback>>();
		readonly Dictionary<SocketIOEventTypes, List<SocketIOCallback>> typeHandlers = new Dictionary<SocketIOEventTypes, List<SocketIOCallback>>();

		/// <summary>
		/// True from the server's connect packet until a disconnect, an error of the connection or
		/// SocketManager.Close.
		/// </summary>
		public bool IsOpen { get; internal set; }

		internal Socket(SocketManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// Calls the callback for each event of this name ("connect" and "disconnect" name the
		/// socket's own connect and disconnect).
		/// </summary>
		public void On(string eventName, SocketIOCallback callback)
		{
			AddHandler(eventHandlers, eventName, callback);
		}

		/// <summary>
		/// Calls the callback for each packet of this type; for Error that also covers a failed or
		/// broken connection, with the reason as the one argument.
		/// </summary>
		public void On(SocketIOEventTypes type, SocketIOCallback callback)
		{
			AddHandler(typeHandlers, type, callback);
		}

		/// <summary>
		/// Removes every handler.
		/// </summary>
		public void Off()
		{
			eventHandlers.Clear();
			typeHandlers.Clear();
		}

		/// <summary>
		/// Sends the event with its arguments as a socket.io event packet, 42["name",arg,...]; each
		/// argument is written as JSON (a string argument as a JSON string).
		/// </summary>
		public void Emit(string eventName, params object[] args)
		{
			object[] payload = new object[args.Length + 1];
			payload[0] = eventName;
			args.CopyTo(payload, 1);
			manager.Send("42" + JsonConvert.SerializeObject(payload));
		}

		internal void Dispatch(Packet packet, object[] args)
		{
			List<SocketIOCallback> handlers;
			if (typeHandlers.TryGetValue(packet.SocketIOEvent, out handlers))
				Call(handlers, packet, args);
			if (packet.EventName != null && eventHandlers.TryGetValue(packet.EventName, out handlers))
				Call(handlers, packet, args);
		}

		void Call(List<SocketIOCallback> handlers, Packet packet, object[] args)
		{
			// A copy, so a handler may add or remove handlers (or Off) while they are called.
			foreach (SocketIOCallback handler in handlers.ToArray())
				handler(this, packet, args);
		}

		static void AddHandler<TKey>(Dictionary<TKey, List<SocketIOCallback>> table, TKey key, SocketIOCallback callback)
		{
			List<SocketIOCallback> handlers;
			if (!table.TryGetValue(key, out handlers))
			{
				handlers = new List<SocketIOCallback>();
				table.Add(key, handlers);
			}
			handlers.Add(callback);
		}
	}
}
