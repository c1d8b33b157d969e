// Plain stand-in of the game's server: daily attendance (checked at the day's first login, the day's reward of the attendance table given) and the attendance table.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		void AddAttendanceHandlers()
		{
			// The attendance table: attendance_list holds groups of the client's AttendanceInfo rows
			// (attend_count is the row's day), by any keys.
			ServerTable table = new ServerTable();
			table.Fields["attendance_list"] = new JsonObject();
			Tables["GET_ATTENDANCE_LIST"] = table;
			Add("GET_ATTENDANCE_LIST", r => Versioned(r, Tables["GET_ATTENDANCE_LIST"], "attendance_time_idx"));

			// A login answer also says the day's attendance check.
			foreach (string cmd in new[] { "LOGIN", "LOGIN_ANDROID" })
			{
				Func<Request, JsonObject> login = handlers[cmd];
				handlers[cmd] = r => CheckAttendance(login(r));
			}
		}

		/// <summary>
		/// The account's first login of its (local) day checks attendance: the next day of the
		/// attendance table (after its last day, the first again) is reached and its reward given;
		/// attend_count is that day, 0 when today was checked before.
		/// </summary>
		JsonObject CheckAttendance(JsonObject answer)
		{
			if (answer["ERROR"] != null)
				return answer;
			Account account = Accounts.ByIdx((long)answer["lord_idx"]);
			DateTime today = DateTime.UtcNow.AddMinutes(account.ZoneOffset).Date;
			if (account.AttendDay == today)
			{
				answer["attend_count"] = 0;
				return answer;
			}

			List<JsonNode> days = new List<JsonNode>();
			foreach (KeyValuePair<string, JsonNode> group in (JsonObject)Tables["GET_ATTENDANCE_LIST"].Fields["attendance_list"])
			{
				foreach (KeyValuePair<string, JsonNode> day in (JsonObject)group.Value)
					days.Add(day.Value);
			}
			account.AttendCount = days.Count == 0 ? account.AttendCount + 1 : account.AttendCount % days.Count + 1;
			account.AttendDay = today;
			JsonNode reward = days.Find(d => (int)d["attend_count"] == account.AttendCount);
			if (reward != null)
			{
				account.Gold += Field((JsonObject)reward, "reward_gold");
				account.Jewelry += Field((JsonObject)reward, "reward_jewelry");
				account.Manastone += Field((JsonObject)reward, "reward_manastone");
				account.FriendshipPoint += Field((JsonObject)reward, "reward_friendship");
				if (reward["reward_item"] != null && Field((JsonObject)reward, "reward_item_count") > 0)
					AddItem(account, (string)reward["reward_item"], Field((JsonObject)reward, "reward_item_count"));
			}
			answer["attend_count"] = account.AttendCount;
			return answer;
		}
	}
}
