// Plain stand-in of the game's server: the lobby's reward events (the online time reward).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int NotEnoughTime = -107, OnlineAlreadyRewarded = -1701, OnlineRewardEmpty = -1702;

		/// <summary>
		/// The online rewards by the minutes of online time they wait for, set by the server's
		/// operators (or a test): each given as a mail of that reward would give it.
		/// </summary>
		public readonly SortedDictionary<int, Mail> OnlineRewards = new SortedDictionary<int, Mail>();

		void AddEventHandlers()
		{
			Add("REQ_ONLINE_EVENT_REWARD", OnlineEventReward);
		}

		/// <summary>
		/// Gives the online reward of req_condition minutes once a day's online time (as
		/// REQ_ONLINE_EVENT_DATA counts it) reaches them; an error when there is no such reward,
		/// it was taken, or the time is short.
		/// </summary>
		JsonObject OnlineEventReward(Request request)
		{
			Account account = request.Account;
			int minutes = (int)request.Long("req_condition");
			Mail reward;
			if (!OnlineRewards.TryGetValue(minutes, out reward))
				return Error(OnlineRewardEmpty);
			JsonArray taken = account.RowsOf("online_rewards");
			foreach (JsonNode done in taken)
			{
				if ((int)done["time"] == minutes)
					return Error(OnlineAlreadyRewarded);
			}
			if ((int)OnlineEventData(request)["online_seconds"] < minutes * 60)
				return Error(NotEnoughTime);

			JsonObject given = new JsonObject();
			TakeMail(account, new Mail { ItemType = reward.ItemType, Value1 = reward.Value1, Value2 = reward.Value2 }, given);
			JsonObject row = new JsonObject { ["is_reward"] = true, ["time"] = minutes };
			taken.Add(row);
			return new JsonObject
			{
				["online_reward"] = row.DeepClone(),
				["lord_info"] = LordInfo(account),
				["item_list"] = given["items"] == null ? new JsonArray() : given["items"].DeepClone(),
			};
		}
	}
}
