// Plain stand-in of the game's server: team presets applied to an attack team or to the PvP
// attack or defense team, and their names.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int AttackTeamCount = 5;
		const int AttackTeamSize = 5;

		void AddPresetHandlers()
		{
			Add("APPLY_PRESET_INFO", ApplyPresetInfo);
			Add("SET_PRESET_NAME", SetPresetName);
			Add("APPLY_PRESET_INFO_PVP", r => ApplyPresetPvp(r, "pvp_attack_teams", "pvp_attack_team"));
			Add("APPLY_PRESET_INFO_PVP_DEFENSE", r => ApplyPresetPvp(r, "pvp_defense_teams", "pvp_defense_teams"));
			Func<Request, JsonObject> presetInfo = handlers["GET_PRESET_INFO"];
			handlers["GET_PRESET_INFO"] = r => PresetInfoWithNames(r, presetInfo);
		}

		/// <summary>
		/// The saved preset preset_no, or null.
		/// </summary>
		static JsonNode PresetOf(Account account, int presetNo)
		{
			foreach (JsonNode row in account.RowsOf("presets"))
			{
				if ((int)row["preset_no"] == presetNo)
					return row;
			}
			return null;
		}

		/// <summary>
		/// The saved preset preset_no becomes the PvP team kept under field (its first PvP team
		/// size members), given back under answerField; as with APPLY_PRESET_INFO no equipment or
		/// rune moves.
		/// </summary>
		JsonObject ApplyPresetPvp(Request request, string field, string answerField)
		{
			JsonNode preset = PresetOf(request.Account, (int)request.Long("preset_no"));
			if (preset == null)
				return Error(ErrorCode.INVALID_PACKET);
			JsonArray team = (JsonArray)preset["preset_team"];
			long[] members = new long[PvpTeamSize];
			for (int j = 0; j < members.Length; j++)
				members[j] = j < team.Count ? (long)team[j] : -1;
			request.Account.Teams[field] = members;
			return new JsonObject { ["equipments"] = new JsonArray(), ["runes"] = new JsonArray(), [answerField] = Longs(members) };
		}

		/// <summary>
		/// The presets with the names SET_PRESET_NAME gave them, by preset number.
		/// </summary>
		JsonObject PresetInfoWithNames(Request request, Func<Request, JsonObject> presetInfo)
		{
			JsonObject answer = presetInfo(request);
			JsonObject names = new JsonObject();
			foreach (KeyValuePair<int, string> name in request.Account.PresetNames)
				names[name.Key.ToString()] = name.Value;
			answer["preset_names"] = names;
			return answer;
		}

		/// <summary>
		/// The saved preset preset_no becomes the members of the attack team attack_team_slot_no;
		/// the answer gives that team and the team in play. This server keeps no decks with the
		/// presets, so no equipment or rune moves.
		/// </summary>
		JsonObject ApplyPresetInfo(Request request)
		{
			Account account = request.Account;
			int slot = (int)request.Long("attack_team_slot_no");
			int presetNo = (int)request.Long("preset_no");
			if (slot < 0 || slot >= AttackTeamCount)
				return Error(ErrorCode.INVALID_PACKET);
			JsonNode preset = PresetOf(account, presetNo);
			if (preset == null)
				return Error(ErrorCode.INVALID_PACKET);

			long[] teams = new long[AttackTeamCount * AttackTeamSize];
			for (int i = 0; i < teams.Length; i++)
				teams[i] = i < account.AttackTeams.Length ? account.AttackTeams[i] : -1;
			List<long> members = new List<long>();
			for (int j = 0; j < AttackTeamSize; j++)
			{
				JsonArray team = (JsonArray)preset["preset_team"];
				teams[slot * AttackTeamSize + j] = j < team.Count ? (long)team[j] : -1;
				members.Add(teams[slot * AttackTeamSize + j]);
			}
			account.AttackTeams = teams;
			return new JsonObject
			{
				["equipments"] = new JsonArray(),
				["runes"] = new JsonArray(),
				["active_slot"] = account.ActiveTeam,
				["attack_team"] = Longs(members),
			};
		}

		JsonObject SetPresetName(Request request)
		{
			return SetPresetName(request, request.Account.PresetNames);
		}

		/// <summary>
		/// Names the preset preset_no of the given names (the team presets, or the world boss ones).
		/// </summary>
		JsonObject SetPresetName(Request request, SortedDictionary<int, string> names)
		{
			int presetNo = (int)request.Long("preset_no");
			string name = request.Str("preset_name");
			if (presetNo < 0 || presetNo >= PresetMax)
				return Error(ErrorCode.INVALID_PACKET);
			if (string.IsNullOrEmpty(name))
				return Error(ErrorCode.EMPTY_PARAM);
			names[presetNo] = name;
			return new JsonObject();
		}
	}
}
