// Plain stand-in of the game's server: the lobby's reward events (the online time reward, the timed event rewards, the bingo board and its draws, the level-up package's rewards, the monthly deliveries).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int NotEnoughTime = -107, OnlineAlreadyRewarded = -1701, OnlineRewardEmpty = -1702;
		const int BINGO_NOT_ACTIVE = -1600, BINGO_FULL_PRINT = -1602, SHOP_BUY_LEVELUP_BONUS_FIRST = -420, EVENT_LEVELUP_LOW_LEVEL = -1800, EVENT_LEVELUP_ALEADY_REWARD = -1801;
		/// <summary>
		/// The activity_type of a bingo event in the achievement event schedule, and the lines of
		/// its 5 by 5 board (rows, columns, diagonals) that each have a reward.
		/// </summary>
		const int BingoActivity = 0, BingoLines = 12;
		/// <summary>
		/// The items a bingo draw spends, which are also the codes of its SHOP_BUY product: a ticket
		/// lights a random number of the board, a special ticket the number on its special card.
		/// </summary>
		const string BingoTicket = "2000001", BingoSpecialTicket = "2010001";

		/// <summary>
		/// The rewards of the bingo lines by their place in bingo_reward (rows 0-4, the diagonal
		/// from the top right 5, columns 6-10, the diagonal from the top left 11) and of the full
		/// board (12), set by the server's operators (or a test): each mailed once as it completes.
		/// </summary>
		public readonly Dictionary<int, Mail> BingoRewards = new Dictionary<int, Mail>();
		/// <summary>
		/// The timed event rewards by the lord's local time they are given from, set by the server's
		/// operators (or a test): each mailed once to a lord who asks for it after that time.
		/// </summary>
		public readonly SortedDictionary<DateTime, Mail> TimedRewards = new SortedDictionary<DateTime, Mail>();

		/// <summary>
		/// The online rewards by the minutes of online time they wait for, set by the server's
		/// operators (or a test): each given as a mail of that reward would give it.
		/// </summary>
		public readonly SortedDictionary<int, Mail> OnlineRewards = new SortedDictionary<int, Mail>();
		/// <summary>
		/// The level-up package (the cash product LevelupPackage, once its order was given): its
		/// rewards by the lord level they wait for, each sent as that mail.
		/// </summary>
		public string LevelupPackage = string.Empty;
		public readonly SortedDictionary<int, Mail> LevelupBonuses = new SortedDictionary<int, Mail>();

		void AddEventHandlers()
		{
			Add("REQ_ONLINE_EVENT_REWARD", OnlineEventReward);
			Add("GET_BINGO_VIEW", BingoView);
			Add("GET_EVENT_REWARD", EventReward);
			Add("REQ_LEVELUP_BONUS", LevelupBonus);
			Add("REQ_MONTHLY_DELIVERY", MonthlyDelivery);
		}

		/// <summary>
		/// The row of the achievement event schedule (GET_ACHIEVENT_SCHEDULE's achieve_event) of
		/// this event when it runs at the lord's time now, else null.
		/// </summary>
		JsonNode RunningEvent(Account account, int eventId)
		{
			DateTime now = LocalNow(account);
			return FindRow((JsonArray)Tables["GET_ACHIEVENT_SCHEDULE"].Fields["achieve_event"], row => (int)row["event_id"] == eventId
				&& DateTime.Parse((string)row["start_date"]) <= now && DateTime.Parse((string)row["end_date"]) > now);
		}

		/// <summary>
		/// The lord's board of the running bingo event event_id, made at the first view: the
		/// numbers 1 to 25 in a random order, none lit, no line rewarded, no special card.
		/// </summary>
		JsonObject BingoView(Request request)
		{
			int eventId = (int)request.Long("event_id");
			JsonNode schedule = RunningEvent(request.Account, eventId);
			if (schedule == null || (int)schedule["activity_type"] != BingoActivity)
				return Error(BINGO_NOT_ACTIVE);
			JsonArray boards = request.Account.RowsOf("bingo_boards");
			JsonNode board = FindRow(boards, b => (int)b["event_id"] == eventId);
			if (board == null)
			{
				JsonArray cards = List(Enumerable.Range(1, 25).OrderBy(n => draws.Next()), n => new JsonObject { ["num"] = n, ["state"] = 0, ["use_able"] = 0, ["card"] = 0 });
				board = new JsonObject
				{
					["event_id"] = eventId,
					["bingo"] = 0,
					["special_print"] = new JsonObject { ["num"] = 0, ["state"] = 0, ["use_able"] = 0, ["card"] = 0 },
					["bingo_reward"] = List(Enumerable.Repeat(0, BingoLines), n => JsonValue.Create(n)),
					["bingo_card"] = cards,
				};
				boards.Add(board);
			}
			SpecialPrint(request.Account, board);
			return (JsonObject)board.DeepClone();
		}

		/// <summary>
		/// The board places of a line of bingo_reward.
		/// </summary>
		static IEnumerable<int> BingoLine(int line)
		{
			return Enumerable.Range(0, 5).Select(k => line < 5 ? line * 5 + k : line == 5 ? 4 + 4 * k : line < 11 ? line - 6 + 5 * k : 6 * k);
		}

		/// <summary>
		/// The board's special card: a number not lit yet (card, kept until it is lit), the special
		/// tickets held (num) and whether it can be drawn (use_able).
		/// </summary>
		void SpecialPrint(Account account, JsonNode board)
		{
			JsonNode special = board["special_print"];
			List<int> unlit = board["bingo_card"].AsArray().Where(c => (int)c["state"] == 0).Select(c => (int)c["num"]).ToList();
			if (unlit.Count > 0 && !unlit.Contains((int)special["card"]))
				special["card"] = unlit[draws.Next(unlit.Count)];
			Item tickets = account.Items.Find(i => i.Code == BingoSpecialTicket);
			special["num"] = tickets == null ? 0 : tickets.Count;
			special["use_able"] = tickets != null && tickets.Count > 0 && unlit.Count > 0 ? 1 : 0;
		}

		/// <summary>
		/// Mails the lord a reward of the server's tables (none when null).
		/// </summary>
		void MailReward(Account account, Mail reward)
		{
			if (reward != null)
				account.Mails.Add(new Mail { Idx = Accounts.NextIdx(), ItemType = reward.ItemType, Value1 = reward.Value1, Value2 = reward.Value2 });
		}

		/// <summary>
		/// SHOP_BUY of a bingo ticket: spends one and lights a number of the lord's board of the
		/// running event event_id (a random one, or the special card's); each line it completes is
		/// marked and its reward mailed once; bingo once the board is full.
		/// </summary>
		JsonObject BingoDraw(Request request, string ticket)
		{
			Account account = request.Account;
			int eventId = (int)request.Long("event_id");
			JsonNode board = RunningEvent(account, eventId) == null ? null : FindRow(account.RowsOf("bingo_boards"), b => (int)b["event_id"] == eventId);
			if (board == null)
				return Error(BINGO_NOT_ACTIVE);
			if ((int)board["bingo"] == 1)
				return Error(BINGO_FULL_PRINT);
			Item item = account.Items.Find(i => i.Code == ticket);
			if (item == null || item.Count < 1)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			JsonArray cards = board["bingo_card"].AsArray(), lines = board["bingo_reward"].AsArray(), added = new JsonArray();
			List<int> unlit = Enumerable.Range(0, cards.Count).Where(i => (int)cards[i]["state"] == 0).ToList();
			int light = ticket == BingoTicket ? unlit[draws.Next(unlit.Count)] : unlit.Find(i => (int)cards[i]["num"] == (int)board["special_print"]["card"]);
			item.Count--;
			cards[light]["state"] = 1;
			for (int line = 0; line < BingoLines; ++line)
			{
				if ((int)lines[line] == 0 && BingoLine(line).All(i => (int)cards[i]["state"] == 1))
				{
					lines[line] = 1;
					added.Add(line);
					MailReward(account, BingoRewards.GetValueOrDefault(line));
				}
			}
			if (unlit.Count == 1)
			{
				board["bingo"] = 1;
				MailReward(account, BingoRewards.GetValueOrDefault(BingoLines));
			}
			SpecialPrint(account, board);
			return new JsonObject
			{
				["shop_code"] = ticket,
				["use_items"] = new JsonArray(ItemInfo(item)),
				["lord_info"] = LordInfo(account),
				["bingo_info"] = new JsonObject { ["special_print"] = board["special_print"].DeepClone(), ["light"] = light, ["bingo"] = (int)board["bingo"], ["add_print_list"] = added },
			};
		}

		/// <summary>
		/// Mails each timed reward whose time has come and the lord has not had (received_reward
		/// when one was); left_time is the seconds to the next one, 0 when none waits.
		/// </summary>
		JsonObject EventReward(Request request)
		{
			Account account = request.Account;
			DateTime now = LocalNow(account);
			JsonArray taken = account.RowsOf("timed_rewards");
			bool received = false;
			foreach (DateTime time in TimedRewards.Keys.Where(t => t <= now && !taken.Any(done => (long)done == t.Ticks)).ToList())
			{
				taken.Add(time.Ticks);
				MailReward(account, TimedRewards[time]);
				received = true;
			}
			DateTime next = TimedRewards.Keys.FirstOrDefault(t => t > now);
			return new JsonObject { ["received_reward"] = received, ["left_time"] = next == default(DateTime) ? 0 : (int)Math.Ceiling((next - now).TotalSeconds) };
		}

		/// <summary>
		/// Mails the level-up package's reward of lord_level once the lord bought the package and
		/// reached the level; levelup_bonus lists every level taken.
		/// </summary>
		JsonObject LevelupBonus(Request request)
		{
			Account account = request.Account;
			int level = (int)request.Long("lord_level");
			Mail reward;
			if (!Orders.Exists(o => o.LordIdx == account.LordIdx && o.ShopCode == LevelupPackage && o.Given))
				return Error(SHOP_BUY_LEVELUP_BONUS_FIRST);
			if (!LevelupBonuses.TryGetValue(level, out reward) || account.Level < level)
				return Error(EVENT_LEVELUP_LOW_LEVEL);
			if (account.LevelupBonus.Contains(level))
				return Error(EVENT_LEVELUP_ALEADY_REWARD);
			account.LevelupBonus.Add(level);
			account.Mails.Add(new Mail { Idx = Accounts.NextIdx(), ItemType = reward.ItemType, Value1 = reward.Value1, Value2 = reward.Value2 });
			return new JsonObject { ["levelup_bonus"] = List(account.LevelupBonus, l => JsonValue.Create(l)) };
		}

		/// <summary>
		/// On the lord's first request of a (local) day, each monthly delivery with days left mails
		/// that day's box (what its product sells) and counts the day off; the answer lists them.
		/// </summary>
		JsonObject MonthlyDelivery(Request request)
		{
			Account account = request.Account;
			DateTime today = LocalNow(account).Date;
			if (account.DeliveryDay != today)
			{
				account.DeliveryDay = today;
				foreach (JsonNode delivery in account.RowsOf("monthly_deliveries"))
				{
					JsonObject product = ShopProduct((string)delivery["shop_code"]);
					delivery["rev_mail"] = product != null && (int)delivery["remain_count"] > 0;
					if (!(bool)delivery["rev_mail"])
						continue;
					delivery["remain_count"] = (int)delivery["remain_count"] - 1;
					int category = Field(product, "item_category");
					bool coded = category == ShopItem || category == ShopEquipment;
					account.Mails.Add(new Mail
					{
						Idx = Accounts.NextIdx(),
						ItemType = category == ShopJewels ? Jewels : category,
						Value1 = coded ? (string)product["item_code"] : Field(product, "count").ToString(),
						Value2 = coded ? Field(product, "count").ToString() : string.Empty,
					});
				}
			}
			return new JsonObject { ["delivery_list"] = account.RowsOf("monthly_deliveries").DeepClone() };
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
