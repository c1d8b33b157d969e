// Plain stand-in of the game's server: the table of CMD handlers, the logged-in sessions and the answer's frame (CMD, packet_no, ERROR).
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// The error numbers this server answers with, as the client's ErrorCodes names them.
	/// </summary>
	public static class ErrorCode
	{
		public const int OK = 0;
		public const int INVALID_PACKET = 5001;
		public const int ALREADY_ACCOUNT = -1;
		public const int ALREADY_HAS_NICK = -2;
		public const int NOT_FOUND_ACCOUNT = -4;
		public const int NOT_FOUND_CREATURE_IDX = -11;
		public const int NOT_FOUND_NICK_NAME = -26;
		public const int NOT_ATTACK_MAIL = -29;
		public const int NOT_FOUND_ITEM = -40;
		public const int NOT_ENOUGH_GOLD = -100;
		public const int NOT_ENOUGH_JEWELRY = -101;
		public const int NOT_ENOUGH_STAMINA = -103;
		public const int NOT_ENOUGH_ITEM_COUNT = -106;
		public const int FRIEND_CANT_ADD_ME = -110;
		public const int FRIEND_ALREADY_ADD_REQ = -111;
		public const int FRIEND_ALREADY_HAS = -112;
		public const int FRIEND_OVER_COUNT = -114;
		public const int FRIEND_NOT_FOUND = -115;
		public const int MAIL_CANT_SEND_TO_ME = -118;
		public const int MAIL_ALREADY_SEND = -120;
		public const int MAIL_NOT_FOUND_MAIL = -121;
		public const int MAIL_EXPIRED = -122;
		public const int EMPTY_PARAM = -1001;
		public const int NOT_FOUND_CMD = -1006;
		public const int NOT_FOUND_LORD = -1007;
		public const int NPA_SPACE_IN_NICKNAME = -3002;
	}

	/// <summary>
	/// A logged-in lord: the access code and session key its login answer gave.
	/// </summary>
	public class Session
	{
		public Account Account;
		public string AccessCode;
		public SessionKey Key;
		public DateTime LoginTime;
	}

	/// <summary>
	/// One request as the handlers see it: its JSON body and, past login, its lord's account.
	/// </summary>
	public class Request
	{
		public JsonObject Body;
		public Session Session;

		public Account Account { get { return Session.Account; } }

		public string Str(string name)
		{
			JsonNode node = Body[name];
			return node == null ? null : node.GetValue<JsonElement>().ToString();
		}

		public long Long(string name)
		{
			JsonNode node = Body[name];
			return node == null ? 0 : node.GetValue<JsonElement>().GetInt64();
		}

		public bool Bool(string name)
		{
			JsonNode node = Body[name];
			return node != null && node.GetValue<JsonElement>().GetBoolean();
		}

		public List<long> Longs(string name)
		{
			List<long> values = new List<long>();
			JsonArray array = Body[name] as JsonArray;
			if (array != null)
			{
				foreach (JsonNode node in array)
					values.Add(node.GetValue<JsonElement>().GetInt64());
			}
			return values;
		}
	}

	/// <summary>
	/// Answers a packet's JSON with the answer's JSON. Each CMD of the table has a small handler
	/// that reads the request and the account and gives the Result fields (or an error); a CMD that
	/// is not in the table gets ERROR_NOT_FOUND_CMD. Past the login chain, a request must name a
	/// logged-in lord with its access code (lord_idx, access_code), else ERROR_NOT_FOUND_LORD.
	/// </summary>
	public partial class Packets
	{
		readonly object gate = new object();
		readonly Dictionary<string, Func<Request, JsonObject>> handlers = new Dictionary<string, Func<Request, JsonObject>>();
		readonly HashSet<string> beforeLogin = new HashSet<string>();
		readonly Dictionary<long, Session> sessions = new Dictionary<long, Session>();

		public readonly Accounts Accounts = new Accounts();
		public readonly NewAccountSettings NewAccount = new NewAccountSettings();

		/// <summary>
		/// The port the chat server is reached at, named in GET_SERVER_INFO's server list.
		/// </summary>
		public int ChatPort;

		public Packets()
		{
			AddLoginHandlers();
			AddInventoryHandlers();
			AddMailHandlers();
			AddFriendHandlers();
			AddLobbyHandlers();
			AddTableHandlers();
			AddHeroHandlers();
			AddEquipmentHandlers();
			AddRuneHandlers();
			AddPresetHandlers();
			AddLordHandlers();
			AddEventHandlers();
			AddBoardHandlers();
			AddOptionHandlers();
			AddGuildHandlers();
			AddDungeonHandlers();
			AddPvpHandlers();
			AddWorldBossHandlers();
			AddArenaHandlers();
			AddShopHandlers();
			AddAchievementHandlers();
			AddExpeditionHandlers();
			AddLaboratoryHandlers();
			AddAttendanceHandlers();
			AddBattleHandlers();
		}

		public Session SessionOf(long lordIdx)
		{
			lock (gate)
			{
				Session session;
				sessions.TryGetValue(lordIdx, out session);
				return session;
			}
		}

		/// <summary>
		/// The answer to a request's JSON in the clear. The wire reaches it through the session key;
		/// a test may call it with the login packet to get the login answer (the handshake values)
		/// that the client's own OnLogin takes.
		/// </summary>
		public string Answer(string requestJson)
		{
			JsonObject body;
			try
			{
				body = JsonNode.Parse(requestJson) as JsonObject;
			}
			catch (JsonException)
			{
				body = null;
			}
			if (body == null || body["CMD"] == null)
				return Unreadable();

			Request request = new Request();
			request.Body = body;
			string cmd = request.Str("CMD");
			JsonObject answer;
			lock (gate)
			{
				Func<Request, JsonObject> handler;
				if (!handlers.TryGetValue(cmd, out handler))
					answer = Error(ErrorCode.NOT_FOUND_CMD);
				else if (!beforeLogin.Contains(cmd) && (request.Session = LoggedIn(request)) == null)
					answer = Error(ErrorCode.NOT_FOUND_LORD);
				else
				{
					bool isDailyReset = request.Session != null && RenewDailyAchieves(request.Account);
					answer = handler(request);
					if (isDailyReset && answer["ERROR"] == null)
						answer["is_daily_reset"] = true;
				}
			}

			answer["CMD"] = cmd;
			answer["packet_no"] = request.Long("packet_no");
			if (answer["ERROR"] == null)
				answer["ERROR"] = ErrorCode.OK;
			return answer.ToJsonString();
		}

		/// <summary>
		/// The answer to a packet this server can't read.
		/// </summary>
		public string Unreadable()
		{
			JsonObject answer = Error(ErrorCode.INVALID_PACKET);
			answer["CMD"] = string.Empty;
			return answer.ToJsonString();
		}

		Session LoggedIn(Request request)
		{
			Session session;
			if (sessions.TryGetValue(request.Long("lord_idx"), out session) && session.AccessCode == request.Str("access_code"))
				return session;
			return null;
		}

		void Add(string cmd, Func<Request, JsonObject> handler)
		{
			handlers.Add(cmd, handler);
		}

		static JsonObject Error(int code)
		{
			return new JsonObject { ["ERROR"] = code };
		}

		static JsonArray List<T>(IEnumerable<T> values, Func<T, JsonNode> write)
		{
			JsonArray array = new JsonArray();
			foreach (T value in values)
				array.Add(write(value));
			return array;
		}
	}
}
