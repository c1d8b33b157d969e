// Plain stand-in of the game's server: the shop (a product of the shop table bought with goods, a draw product drawn from its draw table, mileage earned and spent, equipment sold).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// A product's item_category (the client's ShopItemCategory): gold, equipment, an item, a draw, jewels.
		/// </summary>
		const int ShopGold = 2, ShopEquipment = 14, ShopItem = 17, ShopDraw = 19, ShopJewels = 100;
		const int SHOP_NOT_FOUND_CODE = -400, SHOP_NOT_ENOUGH_JEWELRY = -401, SHOP_NOT_ENOUGH_FP = -402;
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

		void AddShopHandlers()
		{
			Add("SHOP_BUY", ShopBuy);
			Add("USE_ITEM_MILEAGE", UseMileage);
			Add("SHOP_SELL", ShopSell);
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
		/// the shop mileage table (shop_mileage) adds its points to the mileage.
		/// </summary>
		JsonObject ShopBuy(Request request)
		{
			Account account = request.Account;
			JsonObject product = ShopProduct(request.Str("shop_code"));
			List<string> table = null;
			if (product == null || Field(product, "item_category") == ShopDraw && !DrawTables.TryGetValue(Field(product, "equip_table"), out table))
				return Error(SHOP_NOT_FOUND_CODE);
			int buyCount = Math.Max(1, (int)request.Long("buy_count"));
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

			JsonObject answer = new JsonObject { ["shop_code"] = request.Str("shop_code") };
			int count = (Field(product, "count") + Field(product, "count_bonus")) * buyCount;
			string code = (string)product["item_code"];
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
			JsonNode mileage = FindRow((JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_mileage"], row => string.Equals((string)row["shop_code"], request.Str("shop_code"), StringComparison.OrdinalIgnoreCase));
			if (mileage != null)
				GiveReward(account, ItemReward, MileageItem, (Field((JsonObject)mileage, "reward_point") * buyCount).ToString(), answer);
			answer["lord_info"] = LordInfo(account);
			return answer;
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
		/// Gives a reward as a mail of it gives it (ItemType, Value1, Value2 as in Mail), adding the
		/// equipment or item to the answer's lists.
		/// </summary>
		void GiveReward(Account account, int itemType, string value1, string value2, JsonObject answer)
		{
			TakeMail(account, new Mail { ItemType = itemType, Value1 = value1, Value2 = value2 ?? string.Empty }, answer);
		}
	}
}
