// Plain stand-in of the game's chat server: socket.io (Engine.IO 3) over WebSocket, with login, rooms and chat broadcast to a room's members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// Events, as the client's NetworkManager emits and reads them: "login" {lord_idx, access_code}
	/// answered by "login_ans" {joined_room_no: the common room the lord joined last, 1 before any}
	/// or "login_fail"; "join"/"guild_join" {room_no}
	/// answered by "join_ans" {room_no} / "guild_join_ans" {room_no, enable_chat} (the guild room
	/// is the lord's guild in play; without one, enable_chat is false and no room is joined); "leave"/
	/// "guild_leave" answered by "leave_ans"/"guild_leave_ans"; "chat"/"guild_chat" {chat_msg}
	/// sent on to every member of the room as the same event {from_who, chat_msg, user_permission,
	/// chat_time, chat_idx}, or "sendfail" to a sender who is in no such room.
	/// </summary>
	public class ChatServer
	{
		const int PingInterval = 25000;
		const int PingTimeout = 60000;
		/// <summary>
		/// The client's GuildStateType JOINED and ERROR_GUILD_NO_MY_GUILD.
		/// </summary>
		const int GuildJoined = 2, ERROR_GUILD_NO_MY_GUILD = -928;

		class Member
		{
			public WebSocket Socket;
			public readonly SemaphoreSlim Sending = new SemaphoreSlim(1);
			public Session Session;
			/// <summary>
			/// The common room and the guild room it is in, or null.
			/// </summary>
			public string Room;
			public string GuildRoom;
		}

		readonly Packets packets;
		readonly object gate = new object();
		readonly List<Member> members = new List<Member>();
		long lastChatIdx;
		/// <summary>
		/// The common room each lord (by lord_idx) joined last.
		/// </summary>
		readonly Dictionary<long, int> joinedRooms = new Dictionary<long, int>();

		public ChatServer(Packets packets)
		{
			this.packets = packets;
		}

		public async Task Run(WebSocket socket)
		{
			Member member = new Member { Socket = socket };
			lock (gate)
				members.Add(member);
			try
			{
				JsonObject open = new JsonObject
				{
					["sid"] = Guid.NewGuid().ToString("N"),
					["upgrades"] = new JsonArray(),
					["pingInterval"] = PingInterval,
					["pingTimeout"] = PingTimeout,
				};
				await Send(member, "0" + open.ToJsonString());
				await Send(member, "40");

				string text;
				while ((text = await Receive(socket)) != null)
				{
					if (text.StartsWith("2"))
						await Send(member, "3" + text.Substring(1));
					else if (text.StartsWith("42"))
						await OnEvent(member, JsonNode.Parse(text.Substring(2)) as JsonArray);
					else if (text == "41" || text == "1")
						break;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				lock (gate)
					members.Remove(member);
				socket.Dispose();
			}
		}

		public void CloseAll()
		{
			lock (gate)
			{
				foreach (Member member in members)
					member.Socket.Abort();
			}
		}

		async Task OnEvent(Member member, JsonArray packet)
		{
			string name = packet[0].GetValue<string>();
			JsonObject data = Argument(packet);
			if (name == "login")
			{
				Session session = packets.SessionOf((long)data["lord_idx"]);
				if (session == null || session.AccessCode != (string)data["access_code"])
				{
					await Emit(member, "login_fail", new JsonObject { ["ERROR"] = ErrorCode.NOT_FOUND_LORD });
					return;
				}
				member.Session = session;
				int joined;
				lock (gate)
				{
					if (!joinedRooms.TryGetValue(session.Account.LordIdx, out joined))
						joined = 1;
				}
				await Emit(member, "login_ans", new JsonObject { ["ERROR"] = 0, ["nick_name"] = session.Account.NickName, ["joined_room_no"] = joined });
			}
			else if (member.Session == null)
			{
				await Emit(member, "sendfail", new JsonObject { ["ERROR"] = ErrorCode.NOT_FOUND_LORD });
			}
			else if (name == "join" || name == "guild_join")
			{
				int roomNo = (int)data["room_no"];
				if (name == "join")
				{
					member.Room = "room:" + roomNo;
					lock (gate)
						joinedRooms[member.Session.Account.LordIdx] = roomNo;
					await Emit(member, "join_ans", new JsonObject { ["ERROR"] = 0, ["room_no"] = roomNo });
				}
				else
				{
					Guild guild = packets.GuildOf(member.Session.Account.LordIdx);
					bool open = guild != null && guild.State == GuildJoined;
					member.GuildRoom = open ? "guild:" + guild.Idx : null;
					await Emit(member, "guild_join_ans", new JsonObject { ["ERROR"] = open ? 0 : ERROR_GUILD_NO_MY_GUILD, ["room_no"] = roomNo, ["enable_chat"] = open });
				}
			}
			else if (name == "leave" || name == "guild_leave")
			{
				if (name == "leave")
					member.Room = null;
				else
					member.GuildRoom = null;
				await Emit(member, name + "_ans", new JsonObject { ["ERROR"] = 0 });
			}
			else if (name == "chat" || name == "guild_chat")
			{
				await Chat(member, name, name == "chat" ? member.Room : member.GuildRoom, data);
			}
		}

		async Task Chat(Member member, string name, string room, JsonObject data)
		{
			if (room == null)
			{
				await Emit(member, "sendfail", new JsonObject { ["ERROR"] = ErrorCode.EMPTY_PARAM });
				return;
			}

			List<Member> roomMembers;
			JsonObject chat;
			lock (gate)
			{
				chat = new JsonObject
				{
					["from_who"] = member.Session.Account.NickName,
					["chat_msg"] = (string)data["chat_msg"],
					["user_permission"] = 0,
					["chat_time"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"),
					["chat_idx"] = ++lastChatIdx,
				};
				roomMembers = members.FindAll(m => (name == "chat" ? m.Room : m.GuildRoom) == room);
			}
			foreach (Member to in roomMembers)
				await Emit(to, name, chat);
		}

		/// <summary>
		/// The event's argument: the client sends its packet as a JSON string.
		/// </summary>
		static JsonObject Argument(JsonArray packet)
		{
			if (packet.Count < 2 || packet[1] == null)
				return new JsonObject();
			JsonValue value = packet[1] as JsonValue;
			string text;
			if (value != null && value.TryGetValue(out text))
				return JsonNode.Parse(text) as JsonObject ?? new JsonObject();
			return packet[1] as JsonObject ?? new JsonObject();
		}

		Task Emit(Member member, string name, JsonObject data)
		{
			return Send(member, "42" + new JsonArray(name, data.DeepClone()).ToJsonString());
		}

		static async Task Send(Member member, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			await member.Sending.WaitAsync();
			try
			{
				if (member.Socket.State == WebSocketState.Open)
					await member.Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
			}
			finally
			{
				member.Sending.Release();
			}
		}

		static async Task<string> Receive(WebSocket socket)
		{
			byte[] buffer = new byte[8192];
			MemoryStream message = new MemoryStream();
			while (true)
			{
				WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				if (result.MessageType == WebSocketMessageType.Close)
					return null;
				message.Write(buffer, 0, result.Count);
				if (result.EndOfMessage)
					return Encoding.UTF8.GetString(message.ToArray());
			}
		}
	}
}
