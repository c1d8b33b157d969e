// Plain stand-in of the game's server: the shop (a product of the shop table bought with goods, a draw product drawn from its draw table, mileage earned and spent, equipment sold, contents shop products bought with items), cash orders (opened here, paid only as a test reports them, store receipts refused) and the lord's payment events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A cash order REQ_SHOP_INIT opened: its number, lord and product; whether the store reported
	/// it paid (the store stand-in reports no payment: only a test sets Paid) and its product given.
	/// </summary>
	public class Order
	{
		public long Number;
		public long LordIdx;
		public string ShopCode;
		public bool Paid;
		public bool Given;
		/// <summary>
		/// The lord's local time the product was given.
		/// </summary>
		public DateTime GivenAt;
	}

	public partial class Packets
	{
		/// <summary>
		/// A product's item_category (the client's ShopItemCategory): gold, equipment, an item, a draw, jewels.
		/// </summary>
		const int ShopGold = 2, ShopEquipment = 14, ShopItem = 17, ShopDraw = 19, ShopJewels = 100;
		/// <summary>
		/// The category (the client's ShopCategory) of a product that recharges the lord's stamina at
		/// once, as the stamina offer's 100001.
		/// </summary>
		const int StaminaQuickRecovery = 10;
		/// <summary>
		/// The product that fills the lord's PvP stamina to the most (the client's PVPManager charges by this code).
		/// </summary>
		const string PvpStaminaCharge = "150001";
		const int SHOP_NOT_FOUND_CODE = -400, SHOP_NOT_ENOUGH_JEWELRY = -401, SHOP_NOT_ENOUGH_FP = -402, SHOP_NOT_SALE = -404, ShopPurchaseCount = 5;
		const int SHOP_NO_POPUP = -417, BILLING_VERIFY_FAIL = -3101, BILLING_USED = -3102;
		/// <summary>
		/// A product's category (the client's ShopCategory) of a monthly delivery, and the days it delivers.
		/// </summary>
		const int MonthlyDeliveryCategory = 31, MonthlyDeliveryDays = 30;
		/// <summary>
		/// The shop_type of a payment event in the shop table's sales (shop_sell_time; the client's ShopSellEventType).
		/// </summary>
		const int PaymentEvent = 3;
		/// <summary>
		/// The item whose count is the lord's shop mileage (the client's MileageRewardManager reads it).
		/// </summary>
		const string MileageItem = "250001";

		/// <summary>
		/// The equipment draw tables, by the number a draw product names (its equip_table): the
		/// equipment codes it draws, each as likely.
		/// </summary>
		public readonly Dictionary<int, List<string>> DrawTables = new Dictionary<int, List<string>>();
		/// <summary>
		/// The gold a piece of equipment sells for, by its code (the equipment table's sell price).
		/// </summary>
		public readonly Dictionary<string, int> SellPrices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		readonly Random draws = new Random(1);
		/// <summary>
		/// The cash orders opened, oldest first.
		/// </summary>
		public readonly List<Order> Orders = new List<Order>();

		void AddShopHandlers()
		{
			Add("SHOP_BUY", ShopBuy);
			Add("USE_ITEM_MILEAGE", UseMileage);
			Add("SHOP_SELL", ShopSell);
			Add("REQ_SHOP_INIT", ShopInit);
			Add("SHOP_ENABLE_BUY", r => CashProduct(r.Str("shop_code")) == null ? Error(SHOP_NOT_SALE) : new JsonObject());
			Add("GET_BUY_CASH_AND_CN", GetBuyCash);
			Add("GET_BUY_PAY_START", r => GiveOrder(r, FindOrder(r.Account, o => o.Paid && !o.Given)));
			// A store receipt is checked with the store, which this server has none of: no receipt verifies.
			Add("SHOP_BUY_CASH_GOOGLE", r => Error(BILLING_VERIFY_FAIL));
			Add("SHOP_BUY_CONTENTS", r => BuyContents(r, new[] { r.Str("shop_code") }, new[] { r.Long("buy_count") }));
			Add("SET_MY_SHOP_POPUP_INFO", SetShopPopup);
			Add("GET_MY_SHOP_EVENT_INFO", MyShopEventInfo);
			Add("SHOP_BUY_EVENT_ALL", r => BuyContents(r, r.Body["shop_code_list"].AsArray().GetValues<string>().ToArray(), r.Longs("buy_count_list").ToArray()));
		}

		/// <summary>
		/// The product of the shop table (GET_SHOP_LIST's shop_list) with this hex code, or null.
		/// </summary>
		JsonObject ShopProduct(string shopCode)
		{
			return (JsonObject)FindRow((JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_list"], row => string.Equals((string)row["shop_code"], shopCode, StringComparison.OrdinalIgnoreCase));
		}

		static int Field(JsonObject row, string name)
		{
			return row[name] == null ? 0 : (int)row[name];
		}

		/// <summary>
		/// Buys buy_count of the product shop_code at the shop table's price in jewels, gold or
		/// friendship points, and gives its count (with the bonus) of what it sells; a draw product
		/// draws that many pieces of equipment from its draw table, listed in redcoocoo. A product of
		/// the shop mileage table (shop_mileage) adds its points to the mileage. A product sold for cash
		/// (cash_price) is not sold here: it is bought by a paid order. A bingo ticket draws on the board.
		/// </summary>
		JsonObject ShopBuy(Request request)
		{
			Account account = request.Account;
			if (request.Str("shop_code") == BingoTicket || request.Str("shop_code") == BingoSpecialTicket)
				return BingoDraw(request, request.Str("shop_code"));
			JsonObject product = ShopProduct(request.Str("shop_code"));
			List<string> table = null;
			if (product == null || Field(product, "item_category") == ShopDraw && !DrawTables.TryGetValue(Field(product, "equip_table"), out table))
				return Error(SHOP_NOT_FOUND_CODE);
			if (Field(product, "cash_price") > 0)
				return Error(SHOP_NOT_SALE);
			// A region's or a dungeon's entries of the day bought back.
			if (request.Str("region_code") != null || request.Str("dungeon_code") != null)
				return BuyEntries(request, product);
			// A product of a kind this server doesn't give is not sold (nothing is charged).
			if (Field(product, "category") != StaminaQuickRecovery && (string)product["shop_code"] != PvpStaminaCharge && Array.IndexOf(new[] { ShopGold, ShopJewels, ShopItem, ShopEquipment, ShopDraw }, Field(product, "item_category")) < 0)
				return Error(SHOP_NOT_FOUND_CODE);
			int buyCount = Math.Max(1, (int)request.Long("buy_count"));
			JsonObject refusal = Charge(account, product, buyCount);
			if (refusal != null)
				return refusal;

			JsonObject answer = new JsonObject { ["shop_code"] = request.Str("shop_code") };
			GiveProduct(account, product, buyCount, table, answer);
			JsonNode mileage = FindRow((JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_mileage"], row => string.Equals((string)row["shop_code"], request.Str("shop_code"), StringComparison.OrdinalIgnoreCase));
			if (mileage != null)
				GiveReward(account, ItemReward, MileageItem, (Field((JsonObject)mileage, "reward_point") * buyCount).ToString(), answer);
			answer["lord_info"] = LordInfo(account);
			return answer;
		}

		/// <summary>
		/// Takes buyCount times the product's price in jewels, gold and friendship points; the error
		/// (nothing taken) when the lord can't pay it.
		/// </summary>
		JsonObject Charge(Account account, JsonObject product, int buyCount)
		{
			int jewels = Field(product, "gamecash_price") * buyCount, gold = Field(product, "gold_price") * buyCount, points = Field(product, "friend_price") * buyCount;
			if (account.Jewelry < jewels)
				return Error(SHOP_NOT_ENOUGH_JEWELRY);
			if (account.Gold < gold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);
			if (account.FriendshipPoint < points)
				return Error(SHOP_NOT_ENOUGH_FP);
			account.Jewelry -= jewels;
			account.Gold -= gold;
			account.FriendshipPoint -= points;
			return null;
		}

		/// <summary>
		/// Gives buyCount of what the product sells (its count with the bonus); a draw product
		/// draws that many pieces of equipment from its draw table, listed in redcoocoo; the PvP
		/// stamina charge fills the PvP stamina.
		/// </summary>
		void GiveProduct(Account account, JsonObject product, int buyCount, List<string> table, JsonObject answer)
		{
			int count = (Field(product, "count") + Field(product, "count_bonus")) * buyCount;
			string code = (string)product["item_code"];
			if (Field(product, "category") == StaminaQuickRecovery)
			{
				RefillStamina(account);
				account.Stamina += count;
				return;
			}
			if ((string)product["shop_code"] == PvpStaminaCharge)
			{
				account.PvpStamina = PvpStaminaMax;
				return;
			}
			switch (Field(product, "item_category"))
			{
			case ShopGold: GiveReward(account, Gold, count.ToString(), null, answer); break;
			case ShopJewels: GiveReward(account, Jewels, count.ToString(), null, answer); break;
			case ShopItem: GiveReward(account, ItemReward, code, count.ToString(), answer); break;
			case ShopEquipment:
				for (int i = 0; i < count; ++i)
					GiveReward(account, EquipmentReward, code, null, answer);
				break;
			case ShopDraw:
				for (int i = 0; i < count; ++i)
				{
					string drawn = table[draws.Next(table.Count)];
					GiveReward(account, EquipmentReward, drawn, null, answer);
					ListOf(answer, "redcoocoo").Add(new JsonObject { ["reward_type"] = EquipmentReward, ["code"] = drawn, ["count"] = 1 });
				}
				break;
			}
		}

		/// <summary>
		/// Spends the mileage on the reward reward_code of the mileage reward table
		/// (shop_reward_mileage), which comes by mail (MailKind.Mail); the answer holds the mileage item.
		/// </summary>
		JsonObject UseMileage(Request request)
		{
			Account account = request.Account;
			JsonNode reward = FindRow((JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_reward_mileage"], row => (long)row["reward_id"] == request.Long("reward_code"));
			if (reward == null)
				return Error(SHOP_NOT_FOUND_CODE);
			Item mileage = account.Items.Find(i => i.Code == MileageItem);
			int needed = Field((JsonObject)reward, "needed_point");
			if (mileage == null || mileage.Count < needed)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			mileage.Count -= needed;
			account.Mails.Add(new Mail
			{
				Idx = Accounts.NextIdx(),
				ItemType = Field((JsonObject)reward, "res_type"),
				Value1 = (string)reward["value_01"] ?? string.Empty,
				Value2 = (string)reward["value_02"] ?? string.Empty,
			});
			return new JsonObject { ["item"] = ItemInfo(mileage) };
		}

		/// <summary>
		/// Sells the lord's unequipped, unlocked equipment of stuff_array (sell_sutff_type "equip")
		/// for its sell prices in gold.
		/// </summary>
		JsonObject ShopSell(Request request)
		{
			Account account = request.Account;
			if (request.Str("sell_sutff_type") != "equip")
				return Error(ErrorCode.NOT_FOUND_ITEM);
			List<Equipment> sold = new List<Equipment>();
			foreach (long idx in request.Longs("stuff_array"))
			{
				Equipment equipment = account.Equipments.Find(e => e.Idx == idx);
				if (equipment == null || equipment.CreatureIdx >= 0 || equipment.Locked || !SellPrices.ContainsKey(equipment.Code))
					return Error(ErrorCode.NOT_FOUND_ITEM);
				sold.Add(equipment);
			}
			foreach (Equipment equipment in sold)
			{
				account.Equipments.Remove(equipment);
				account.Gold += SellPrices[equipment.Code];
			}
			return new JsonObject { ["lord_info"] = LordInfo(account) };
		}

		/// <summary>
		/// The product of the shop table with this code sold for cash (cash_price), or null.
		/// </summary>
		JsonObject CashProduct(string shopCode)
		{
			JsonObject product = ShopProduct(shopCode);
			if (product == null || Field(product, "cash_price") <= 0 || Field(product, "item_category") == ShopDraw && !DrawTables.ContainsKey(Field(product, "equip_table")))
				return null;
			return product;
		}

		/// <summary>
		/// Opens an order of the cash product shop_code, which the store is paid for by its number.
		/// </summary>
		JsonObject ShopInit(Request request)
		{
			if (CashProduct(request.Str("shop_code")) == null)
				return Error(SHOP_NOT_SALE);
			Order order = new Order { Number = Accounts.NextIdx(), LordIdx = request.Account.LordIdx, ShopCode = request.Str("shop_code") };
			Orders.Add(order);
			return new JsonObject { ["order_num"] = order.Number };
		}

		/// <summary>
		/// The lord's order poid of shop_code, once paid, gives its product.
		/// </summary>
		JsonObject GetBuyCash(Request request)
		{
			long number;
			long.TryParse(request.Str("poid"), out number);
			return GiveOrder(request, FindOrder(request.Account, o => o.Number == number && string.Equals(o.ShopCode, request.Str("shop_code"), StringComparison.OrdinalIgnoreCase)));
		}

		Order FindOrder(Account account, Predicate<Order> match)
		{
			return Orders.Find(o => o.LordIdx == account.LordIdx && match(o));
		}

		/// <summary>
		/// Gives a paid order's product once (a monthly delivery adds its days to the lord's
		/// deliveries); an error for no such order, an unpaid one, or one given before.
		/// </summary>
		JsonObject GiveOrder(Request request, Order order)
		{
			JsonObject product = order == null ? null : CashProduct(order.ShopCode);
			if (product == null)
				return Error(SHOP_NOT_FOUND_CODE);
			if (!order.Paid)
				return Error(BILLING_VERIFY_FAIL);
			if (order.Given)
				return Error(BILLING_USED);
			order.Given = true;
			Account account = request.Account;
			order.GivenAt = LocalNow(account);
			JsonObject answer = new JsonObject { ["shop_code"] = order.ShopCode };
			if (Field(product, "category") == MonthlyDeliveryCategory)
			{
				JsonNode delivery = FindRow(account.RowsOf("monthly_deliveries"), d => (string)d["shop_code"] == order.ShopCode);
				if (delivery == null)
					account.RowsOf("monthly_deliveries").Add(delivery = new JsonObject { ["shop_code"] = order.ShopCode, ["monthly_start_date"] = LocalNow(account).ToString("yyyy-MM-dd HH:mm:ss"), ["remain_count"] = 0, ["rev_mail"] = false });
				delivery["remain_count"] = (int)delivery["remain_count"] + MonthlyDeliveryDays;
			}
			else
			{
				List<string> table;
				DrawTables.TryGetValue(Field(product, "equip_table"), out table);
				GiveProduct(account, product, 1, table, answer);
			}
			answer["lord_info"] = LordInfo(account);
			return answer;
		}

		/// <summary>
		/// Buys each product of the contents shop table (shop_contents_list) at its price in the
		/// item price_code (price_count each) and gives its item_count of item_category (a reward
		/// type as a mail's); none when one of them can't be bought.
		/// </summary>
		JsonObject BuyContents(Request request, string[] codes, long[] counts)
		{
			Account account = request.Account;
			JsonArray table = (JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_contents_list"];
			List<JsonObject> products = new List<JsonObject>();
			Dictionary<string, int> prices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < codes.Length; ++i)
			{
				JsonObject product = (JsonObject)FindRow(table, row => string.Equals((string)row["shop_code"], codes[i], StringComparison.OrdinalIgnoreCase));
				if (product == null || counts.Length != codes.Length || counts[i] < 1 || Array.IndexOf(new[] { Jewels, Gold, FriendshipPoints, Manastones, Coins, Stamina, EquipmentReward, ItemReward }, Field(product, "item_category")) < 0)
					return Error(SHOP_NOT_FOUND_CODE);
				if (Field(product, "limit_type") != 0 && ContentsBought(account, codes[i]) + counts[i] > Field(product, "limit_max"))
					return Error(SHOP_LIMIT);
				string price = (string)product["price_code"] ?? string.Empty;
				prices[price] = (prices.ContainsKey(price) ? prices[price] : 0) + Field(product, "price_count") * (int)counts[i];
				products.Add(product);
			}
			foreach (KeyValuePair<string, int> price in prices)
			{
				Item item = account.Items.Find(i => string.Equals(i.Code, price.Key, StringComparison.OrdinalIgnoreCase));
				if (price.Value > 0 && (item == null || item.Count < price.Value))
					return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			}

			JsonObject answer = new JsonObject { ["shop_code"] = codes.Length == 1 ? codes[0] : string.Empty };
			foreach (KeyValuePair<string, int> price in prices)
			{
				Item item = account.Items.Find(i => string.Equals(i.Code, price.Key, StringComparison.OrdinalIgnoreCase));
				if (item == null)
					continue;
				item.Count -= price.Value;
				ListOf(answer, "use_items").Add(ItemInfo(item));
			}
			for (int i = 0; i < products.Count; ++i)
			{
				if (Field(products[i], "limit_type") != 0)
				{
					// A daily limit's purchase (limit_type 1) counts on its day only.
					account.RowsOf("contents_bought").Add(new JsonObject { ["code"] = codes[i], ["count"] = (int)counts[i], ["day"] = Field(products[i], "limit_type") == 1 ? LocalNow(account).Date : (DateTime?)null });
					JsonObject limit = ContentsLimit(account, products[i], codes[i]);
					ListOf(answer, "daily_limit_count_list").Add(limit);
					answer["daily_limit_count"] = limit.DeepClone();
				}
				int category = Field(products[i], "item_category"), count = Field(products[i], "item_count") * (int)counts[i];
				if (category == EquipmentReward)
				{
					for (int n = 0; n < count; ++n)
						GiveReward(account, category, (string)products[i]["item_code"], null, answer);
				}
				else if (category == ItemReward)
					GiveReward(account, category, (string)products[i]["item_code"], count.ToString(), answer);
				else
					GiveReward(account, category, count.ToString(), null, answer);
			}
			answer["lord_info"] = LordInfo(account);
			return answer;
		}

		/// <summary>
		/// The purchases of a limited product so far (a daily one's, today's).
		/// </summary>
		static int ContentsBought(Account account, string code)
		{
			return account.RowsOf("contents_bought").Where(row => string.Equals((string)row["code"], code, StringComparison.OrdinalIgnoreCase)
				&& (row["day"] == null || (DateTime)row["day"] == LocalNow(account).Date)).Sum(row => (int)row["count"]);
		}

		/// <summary>
		/// The purchases of a limited contents shop product so far, as the client's LimitCountInfo counts them.
		/// </summary>
		static JsonObject ContentsLimit(Account account, JsonObject product, string code)
		{
			return new JsonObject { ["limit_type"] = Field(product, "limit_type"), ["daily_count"] = ContentsBought(account, code), ["buy_count"] = Field(product, "limit_max"), ["daily_code"] = code, ["daily_type"] = ShopPurchaseCount };
		}

		/// <summary>
		/// The day's counts of the daily limited products bought today (UPDATE_DAILY_DATA's daily_counts),
		/// and with all, the counts of the other limited products bought (GET_MY_INFO's daily_count).
		/// </summary>
		JsonArray DailyCounts(Account account, bool all = false)
		{
			JsonArray table = (JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_contents_list"];
			IEnumerable<string> codes = account.RowsOf("contents_bought").Where(row => row["day"] == null ? all : (DateTime)row["day"] == LocalNow(account).Date)
				.Select(row => (string)row["code"]).Distinct(StringComparer.OrdinalIgnoreCase);
			return List(codes, code => (JsonNode)ContentsLimit(account, (JsonObject)FindRow(table, row => string.Equals((string)row["shop_code"], code, StringComparison.OrdinalIgnoreCase)), code));
		}

		/// <summary>
		/// Records that the lord was shown the package popup popup_code (of the shop table's
		/// shop_package_popup) now, and whether it is closed for good; GET_MY_SHOP_POPUP_INFO lists it.
		/// </summary>
		JsonObject SetShopPopup(Request request)
		{
			int code = (int)request.Long("popup_code");
			if (FindRow((JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_package_popup"], row => Field((JsonObject)row, "popup_id") == code) == null)
				return Error(SHOP_NO_POPUP);
			JsonArray popups = request.Account.RowsOf("shop_popups");
			JsonNode popup = FindRow(popups, row => (int)row["popup_code"] == code);
			if (popup == null)
				popups.Add(popup = new JsonObject { ["popup_code"] = code });
			popup["popup_date"] = LocalNow(request.Account);
			popup["expired"] = request.Bool("expired");
			return new JsonObject { ["popup"] = popup.DeepClone() };
		}

		/// <summary>
		/// Whether the lord made a first cash purchase (an order given), and in the payment event of
		/// the shop table's sales running now the jewels the lord's given orders bought since it began.
		/// </summary>
		JsonObject MyShopEventInfo(Request request)
		{
			Account account = request.Account;
			DateTime now = LocalNow(account);
			List<Order> given = Orders.FindAll(o => o.LordIdx == account.LordIdx && o.Given);
			JsonObject answer = new JsonObject { ["first_event"] = given.Count > 0 };
			JsonNode running = FindRow((JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_sell_time"], row => Field((JsonObject)row, "shop_type") == PaymentEvent
				&& DateTime.Parse((string)row["start_date"]) <= now && DateTime.Parse((string)row["end_date"]) >= now);
			if (running != null)
			{
				DateTime start = DateTime.Parse((string)running["start_date"]);
				int jewels = given.Where(o => o.GivenAt >= start).Select(o => CashProduct(o.ShopCode)).Where(p => p != null && Field(p, "item_category") == ShopJewels)
					.Sum(p => Field(p, "count") + Field(p, "count_bonus"));
				answer["lord_shop_event"] = new JsonObject { ["event_no"] = (int)running["event_no"], ["cash_jewel"] = jewels };
			}
			return answer;
		}

		static DateTime LocalNow(Account account)
		{
			return DateTime.SpecifyKind(DateTime.UtcNow.AddMinutes(account.ZoneOffset), DateTimeKind.Unspecified);
		}

		/// <summary>
		/// Gives a reward as a mail of it gives it (ItemType, Value1, Value2 as in Mail), adding the
		/// equipment or item to the answer's lists.
		/// </summary>
		void GiveReward(Account account, int itemType, string value1, string value2, JsonObject answer)
		{
			TakeMail(account, new Mail { ItemType = itemType, Value1 = value1, Value2 = value2 ?? string.Empty }, answer);
		}
	}
}
