// Plain stand-in of the game's server: the tables its operators keep for every lord (events, shop, buff events, event coins, achievement event schedule, short-term attendance, side menu), sent to a client that holds another version of them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// One table: its version (Idx; change it with the rows) and its rows by the answer's field
	/// names. The server starts with every table empty.
	/// </summary>
	public class ServerTable
	{
		public int Idx = 1;
		public readonly JsonObject Fields = new JsonObject();

		public ServerTable(params string[] lists)
		{
			foreach (string list in lists)
				Fields[list] = new JsonArray();
		}
	}

	public partial class Packets
	{
		/// <summary>
		/// The versioned tables by the CMD that asks for them; the first name is the field of the
		/// version in the request and the answer, the rest are the table's lists.
		/// </summary>
		static readonly string[][] VersionedTables =
		{
			new[] { "GET_SHOP_LIST", "shop_time_idx", "shop_list", "shop_contents_list", "shop_package_list", "shop_package_control",
				"shop_package_popup", "shop_sell_time", "shop_setequip_event", "shop_suggestion", "shop_sl_list", "shop_mileage", "shop_reward_mileage" },
			new[] { "GET_EVENT_COIN_EVENT_TABLE", "event_coin_time_idx", "system_event_coin_event", "system_event_coin_reward", "system_event_coin_equip_success_prob" },
			new[] { "EVENT_BUFF_INFO", "idx", "buff_event_list" },
			new[] { "GET_ACHIEVENT_SCHEDULE", "achieve_time_idx", "achieve_event" },
			new[] { "GET_ATTENDANCE_SHORT_LIST", "system_attendance_short_update_idx", "system_attendance_short_popup", "system_attendance_short_reward" },
		};

		/// <summary>
		/// The tables by CMD; GET_EVENT_TABLE's (the dungeon events) has no version and is sent
		/// every time.
		/// </summary>
		public readonly Dictionary<string, ServerTable> Tables = new Dictionary<string, ServerTable>
		{
			{ "GET_EVENT_TABLE", new ServerTable("event_tables") },
			{ "GET_SIDE_MENU_CONTROL", new ServerTable("system_side_menu_control") },
		};

		void AddTableHandlers()
		{
			foreach (string[] table in VersionedTables)
			{
				string cmd = table[0], idxField = table[1];
				Tables[cmd] = new ServerTable(table.Skip(2).ToArray());
				Add(cmd, r => Versioned(r, Tables[cmd], idxField));
			}
			Add("GET_EVENT_TABLE", r => (JsonObject)Tables["GET_EVENT_TABLE"].Fields.DeepClone());
			Add("GET_SIDE_MENU_CONTROL", r =>
			{
				JsonObject answer = (JsonObject)Tables["GET_SIDE_MENU_CONTROL"].Fields.DeepClone();
				answer["local_time"] = LocalNow(r.Account);
				return answer;
			});
		}

		/// <summary>
		/// is_update and the table when the request's version differs from the table's; the
		/// table's version; for the shop, the lord's local time.
		/// </summary>
		JsonObject Versioned(Request request, ServerTable table, string idxField)
		{
			bool update = request.Long(idxField) != table.Idx;
			JsonObject answer = update ? (JsonObject)table.Fields.DeepClone() : new JsonObject();
			answer["is_update"] = update;
			answer[idxField] = table.Idx;
			if (request.Str("CMD") == "GET_SHOP_LIST")
				answer["local_time"] = DateTime.SpecifyKind(DateTime.UtcNow.AddMinutes(request.Account.ZoneOffset), DateTimeKind.Unspecified);
			return answer;
		}
	}
}
