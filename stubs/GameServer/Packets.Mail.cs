// Plain stand-in of the game's server: the mailbox (list by kind, read one mail and take its reward).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int Jewels = 1, Gold = 2, FriendshipPoints = 3, Manastones = 4, Coins = 5, Stamina = 6, EquipmentReward = 14, ItemReward = 17;

		void AddMailHandlers()
		{
			Add("GET_MAIL_LIST", GetMailList);
			Add("READ_MAIL", ReadMail);
		}

		/// <summary>
		/// Puts a mail in a lord's mailbox, as the server's operators (or a test) do; gives it its
		/// index.
		/// </summary>
		public void GiveMail(long lordIdx, Mail mail)
		{
			if (Array.IndexOf(new[] { Jewels, Gold, FriendshipPoints, Manastones, Coins, Stamina, EquipmentReward, ItemReward }, mail.ItemType) < 0)
				throw new ArgumentException("This server gives no reward of item_type " + mail.ItemType);
			lock (gate)
			{
				mail.Idx = Accounts.NextIdx();
				Accounts.ByIdx(lordIdx).Mails.Add(mail);
			}
		}

		/// <summary>
		/// The newest count_of_list mails of the kind m_kind, older than mail_idx when it names one.
		/// </summary>
		JsonObject GetMailList(Request request)
		{
			int kind = (int)request.Long("m_kind");
			long before = request.Long("mail_idx");
			int count = (int)request.Long("count_of_list");
			List<Mail> mails = request.Account.Mails.FindAll(m => m.Kind == kind && (before <= 0 || m.Idx < before) && m.Expire > DateTime.UtcNow);
			mails.Reverse();
			if (count > 0 && mails.Count > count)
				mails.RemoveRange(count, mails.Count - count);
			return new JsonObject { ["mails"] = List(mails, MailInfo) };
		}

		static JsonNode MailInfo(Mail mail)
		{
			JsonObject info = new JsonObject
			{
				["mail_idx"] = mail.Idx,
				["from_idx"] = mail.FromIdx,
				["from_nick"] = mail.FromNick,
				["m_kind"] = mail.Kind,
				["m_type"] = mail.Type,
				["m_value"] = mail.TypeValue,
				["item_type"] = mail.ItemType,
				["item_value_01"] = mail.Value1,
				["item_value_02"] = mail.Value2,
				["expire_date"] = mail.Expire,
			};
			for (int i = 3; i <= 9; ++i)
				info["item_value_0" + i] = string.Empty;
			return info;
		}

		/// <summary>
		/// Takes the mail's reward into the account and drops the mail; the answer carries the mail,
		/// the lord's goods and the item or equipment it gave.
		/// </summary>
		JsonObject ReadMail(Request request)
		{
			Account account = request.Account;
			Mail mail = account.Mails.Find(m => m.Idx == request.Long("read_idx"));
			if (mail == null)
				return Error(ErrorCode.MAIL_NOT_FOUND_MAIL);
			account.Mails.Remove(mail);
			if (mail.Expire <= DateTime.UtcNow)
				return Error(ErrorCode.MAIL_EXPIRED);

			JsonObject answer = new JsonObject { ["recv_mail"] = MailInfo(mail) };
			int amount;
			int.TryParse(mail.Value1, out amount);
			switch (mail.ItemType)
			{
			case Jewels: account.Jewelry += amount; break;
			case Gold: account.Gold += amount; break;
			case FriendshipPoints: account.FriendshipPoint += amount; break;
			case Manastones: account.Manastone += amount; break;
			case Coins: account.Coin += amount; break;
			case Stamina: account.Stamina += amount; break;
			case EquipmentReward:
				Equipment equipment = new Equipment { Idx = Accounts.NextIdx(), Code = mail.Value1 };
				account.Equipments.Add(equipment);
				answer["equipments"] = new JsonArray(EquipmentInfo(equipment));
				break;
			case ItemReward:
				int count;
				answer["items"] = new JsonArray(ItemInfo(AddItem(account, mail.Value1, int.TryParse(mail.Value2, out count) ? count : 1)));
				break;
			}
			answer["lord_info"] = LordInfo(account);
			return answer;
		}

		Item AddItem(Account account, string code, int count)
		{
			Item item = account.Items.Find(i => i.Code == code);
			if (item == null)
			{
				item = new Item { Idx = Accounts.NextIdx(), Code = code };
				account.Items.Add(item);
			}
			item.Count += count;
			return item;
		}
	}
}
