// Plain stand-in of the game's server: the shop (a product of the shop table bought with goods, a draw product drawn from its draw table).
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
		/// The equipment draw tables, by the number a draw product names (its equip_table): the
		/// equipment codes it draws, each as likely.
		/// </summary>
		public readonly Dictionary<int, List<string>> DrawTables = new Dictionary<int, List<string>>();
		readonly Random draws = new Random(1);

		void AddShopHandlers()
		{
			Add("SHOP_BUY", ShopBuy);
		}

		/// <summary>
		/// The product of the shop table (GET_SHOP_LIST's shop_list) with this hex code, or null.
		/// </summary>
		JsonObject ShopProduct(string shopCode)
		{
			foreach (JsonNode row in (JsonArray)Tables["GET_SHOP_LIST"].Fields["shop_list"])
			{
				if (string.Equals((string)row["shop_code"], shopCode, StringComparison.OrdinalIgnoreCase))
					return (JsonObject)row;
			}
			return null;
		}

		static int Field(JsonObject row, string name)
		{
			return row[name] == null ? 0 : (int)row[name];
		}

		/// <summary>
		/// Buys buy_count of the product shop_code at the shop table's price in jewels, gold or
		/// friendship points, and gives its count (with the bonus) of what it sells; a draw product
		/// draws that many pieces of equipment from its draw table, listed in redcoocoo.
		/// </summary>
		JsonObject ShopBuy(Request request)
		{
			Account account = request.Account;
			JsonObject product = ShopProduct(request.Str("shop_code"));
			if (product == null)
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
				List<string> table = DrawTables[Field(product, "equip_table")];
				for (int i = 0; i < count; ++i)
				{
					string drawn = table[draws.Next(table.Count)];
					GiveReward(account, EquipmentReward, drawn, null, answer);
					ListOf(answer, "redcoocoo").Add(new JsonObject { ["reward_type"] = EquipmentReward, ["code"] = drawn, ["count"] = 1 });
				}
				break;
			}
			answer["lord_info"] = LordInfo(account);
			return answer;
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
