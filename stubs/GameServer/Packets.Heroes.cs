// Plain stand-in of the game's server: the heroes' growth (exp composed from material creatures).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// This server keeps no level tables: a material gives its exp and CreatureLevelExp for each
		/// of its levels, a level takes CreatureLevelExp, and each material level costs SumExpGold.
		/// </summary>
		const int CreatureLevelExp = 100;
		const int SumExpGold = 100;

		void AddHeroHandlers()
		{
			Add("SUMEXP_CREATURE", SumExpCreature);
		}

		/// <summary>
		/// The materials (stuff_idx_list) are used up and their exp goes to the hero (origin_idx);
		/// the gold is paid first.
		/// </summary>
		JsonObject SumExpCreature(Request request)
		{
			Account account = request.Account;
			long originIdx = request.Long("origin_idx");
			Creature origin = account.Creatures.Find(c => c.Idx == originIdx);
			List<long> stuffIdxs = request.Longs("stuff_idx_list");
			List<Creature> stuffs = account.Creatures.FindAll(c => stuffIdxs.Contains(c.Idx) && c.Idx != originIdx);
			if (origin == null || stuffs.Count == 0 || stuffs.Count != stuffIdxs.Count)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			int gold = 0;
			foreach (Creature stuff in stuffs)
				gold += stuff.Level * SumExpGold;
			if (account.Gold < gold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= gold;
			foreach (Creature stuff in stuffs)
			{
				origin.Exp += stuff.Exp + stuff.Level * CreatureLevelExp;
				account.Creatures.Remove(stuff);
			}
			origin.Level = 1 + origin.Exp / CreatureLevelExp;
			return new JsonObject
			{
				["left_gold"] = account.Gold,
				["left_cash_gold"] = 0,
				["s_result"] = 0,
				["creature"] = CreatureInfo(origin),
			};
		}
	}
}
