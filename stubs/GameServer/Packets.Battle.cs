// Plain stand-in of the game's server: the rewards of a dungeon's result (GAME_RESULT) on top of the
// clear record the lobby part keeps: a win gives the lord gold and exp, the creatures of the team in
// play exp, and a first clear its reward.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// What a won dungeon gives (the server's dungeon tables are not held here): the lord's gold and
	/// exp by win and by kill, each creature's exp of the team in play, and the first clear's jewels.
	/// </summary>
	public class DungeonRewardSettings
	{
		public int Gold = 100;
		public int LordExp = 10;
		public int GoldPerKill = 10;
		public int CreatureExp = 20;
		public int FirstClearJewelry = 50;
	}

	public partial class Packets
	{
		public readonly DungeonRewardSettings DungeonReward = new DungeonRewardSettings();

		/// <summary>
		/// The rewards of the dungeons that give other than DungeonReward, by hex code.
		/// </summary>
		public readonly Dictionary<string, DungeonRewardSettings> DungeonRewards = new Dictionary<string, DungeonRewardSettings>(StringComparer.OrdinalIgnoreCase);

		DungeonRewardSettings RewardOf(string code)
		{
			DungeonRewardSettings reward;
			return DungeonRewards.TryGetValue(code ?? string.Empty, out reward) ? reward : DungeonReward;
		}

		void AddBattleHandlers()
		{
			Func<Request, JsonObject> clearRecord = handlers["GAME_RESULT"];
			AddModeHandlers(r => GameResultRewards(r, clearRecord));
		}

		/// <summary>
		/// A win (is_win) gives its rewards before the clear is recorded, so the answer's lord_info
		/// holds them: gold by kill_count, the lord's exp, the exp of each creature in the team in
		/// play (crs_exp_result) and, for the first clear of dg_code, its jewels (first_clear_reward).
		/// A loss gives nothing.
		/// </summary>
		JsonObject GameResultRewards(Request request, Func<Request, JsonObject> clearRecord)
		{
			Account account = request.Account;
			JsonObject sent = request.Body["clear_stage"] as JsonObject;
			string code = sent == null || sent["dg_code"] == null ? null : (string)sent["dg_code"];
			if (string.IsNullOrEmpty(code) || !request.Bool("is_win"))
				return clearRecord(request);

			DungeonRewardSettings dungeonReward = RewardOf(code);
			bool firstClear = !account.ClearStages.Exists(s => string.Equals(s.DungeonCode, code, StringComparison.OrdinalIgnoreCase) && s.ClearCount > 0);
			account.Gold += dungeonReward.Gold + dungeonReward.GoldPerKill * (int)request.Long("kill_count");
			account.Exp += dungeonReward.LordExp;
			JsonArray creatureExp = new JsonArray();
			for (int slot = account.ActiveTeam * 5; slot < account.ActiveTeam * 5 + 5 && slot < account.AttackTeams.Length; slot++)
			{
				Creature creature = account.Creatures.Find(c => c.Idx == account.AttackTeams[slot]);
				if (creature == null)
					continue;
				GainExp(creature, dungeonReward.CreatureExp);
				creatureExp.Add(new JsonObject { ["crs_idx"] = creature.Idx, ["now_exp"] = creature.Exp, ["now_level"] = creature.Level, ["ERROR"] = ErrorCode.OK });
			}
			if (firstClear)
				account.Jewelry += dungeonReward.FirstClearJewelry;

			JsonObject answer = clearRecord(request);
			answer["crs_exp_result"] = creatureExp;
			answer["first_clear_reward"] = new JsonObject { ["is_first_clear"] = firstClear, ["reward_jewelry"] = firstClear ? dungeonReward.FirstClearJewelry : 0 };
			return answer;
		}
	}
}
