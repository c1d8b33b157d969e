// Plain stand-in of the game's server: the mailbox (list by kind, read one mail and take its reward).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// SEND_MAIL's item_type for friendship points (the client's ItemKindCode.Point), the
		/// mailbox they arrive in (MailKind.Friendpoint), their MailSendType (Present) and amount.
		/// </summary>
		const int FriendshipPointItem = 1, FriendPointMailbox = 1, PresentMail = 2;

		/// <summary>
		/// The friendship points a friend's mail carries (the server's own setting).
		/// </summary>
		public int FriendshipPointsPerMail = 10;
		const int Jewels = 1, Gold = 2, FriendshipPoints = 3, Manastones = 4, Coins = 5, Stamina = 6, EquipmentReward = 14, ItemReward = 17;

		void AddMailHandlers()
		{
			Add("GET_MAIL_LIST", GetMailList);
			Add("READ_MAIL", ReadMail);
			Add("READ_MAIL_ALL", ReadMailAll);
			Add("GET_MAIL_INFO", GetMailInfo);
			Add("SEND_MAIL", SendMail);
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
			JsonObject answer = new JsonObject();
			Mail mail = account.Mails.Find(m => m.Idx == request.Long("read_idx"));
			int error = TakeMail(account, mail, answer);
			if (error != ErrorCode.OK)
				return Error(error);
			answer["recv_mail"] = MailInfo(mail);
			answer["lord_info"] = LordInfo(account);
			return answer;
		}

		/// <summary>
		/// Takes every mail of read_list; the answer carries the goods, items and equipment they
		/// gave together, and error_list the mails that could not be taken.
		/// </summary>
		JsonObject ReadMailAll(Request request)
		{
			Account account = request.Account;
			JsonObject answer = new JsonObject();
			JsonArray errors = new JsonArray();
			foreach (long idx in request.Longs("read_list"))
			{
				int error = TakeMail(account, account.Mails.Find(m => m.Idx == idx), answer);
				if (error != ErrorCode.OK)
					errors.Add(new JsonObject { ["mail_idx"] = idx, ["error_code"] = error });
			}
			if (errors.Count > 0)
				answer["error_list"] = errors;
			answer["lord_info"] = LordInfo(account);
			return answer;
		}

		/// <summary>
		/// Drops the mail and gives its reward, adding the equipment or item to the answer's
		/// lists (an item's row holds its new count); an error when the mail is missing or expired.
		/// </summary>
		int TakeMail(Account account, Mail mail, JsonObject answer)
		{
			if (mail == null)
				return ErrorCode.MAIL_NOT_FOUND_MAIL;
			account.Mails.Remove(mail);
			if (mail.Expire <= DateTime.UtcNow)
				return ErrorCode.MAIL_EXPIRED;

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
				Equipment equipment = Accounts.NewEquipment(mail.Value1);
				account.Equipments.Add(equipment);
				ListOf(answer, "equipments").Add(EquipmentInfo(equipment));
				break;
			case ItemReward:
				int count;
				Item item = AddItem(account, mail.Value1, int.TryParse(mail.Value2, out count) ? count : 1);
				JsonArray items = ListOf(answer, "items");
				for (int i = items.Count - 1; i >= 0; --i)
				{
					if ((long)items[i]["item_idx"] == item.Idx)
						items.RemoveAt(i);
				}
				items.Add(ItemInfo(item));
				break;
			}
			return ErrorCode.OK;
		}

		static JsonArray ListOf(JsonObject answer, string field)
		{
			JsonArray list = answer[field] as JsonArray;
			if (list == null)
			{
				list = new JsonArray();
				answer[field] = list;
			}
			return list;
		}

		/// <summary>
		/// Drops the expired mails; the count of each mailbox and of the mails dropped.
		/// </summary>
		JsonObject GetMailInfo(Request request)
		{
			Account account = request.Account;
			int expired = account.Mails.RemoveAll(m => m.Expire <= DateTime.UtcNow);
			JsonArray counts = new JsonArray();
			foreach (IGrouping<int, Mail> box in account.Mails.GroupBy(m => m.Kind))
				counts.Add(new JsonObject { ["m_kind"] = box.Key, ["mail_count"] = box.Count() });
			return new JsonObject { ["mail_expire_count"] = expired, ["mail_count_list"] = counts };
		}

		/// <summary>
		/// Sends FriendshipPointsPerMail friendship points by mail to each friend of
		/// recv_friend_list, once a day (the sender's day) per friend; send_count is how many
		/// friends were sent points today.
		/// </summary>
		JsonObject SendMail(Request request)
		{
			Account me = request.Account;
			if (request.Long("item_type") != FriendshipPointItem)
				return Error(ErrorCode.NOT_ATTACK_MAIL);
			List<long> sentTo = PointsSentToday(me);
			List<long> friends = request.Longs("recv_friend_list");
			foreach (long idx in friends)
			{
				if (idx == me.LordIdx)
					return Error(ErrorCode.MAIL_CANT_SEND_TO_ME);
				if (!me.Friends.Contains(idx))
					return Error(ErrorCode.FRIEND_NOT_FOUND);
			}
			// The friends already sent to today are passed over; a request naming only those is refused.
			friends.RemoveAll(sentTo.Contains);
			if (friends.Count == 0)
				return Error(ErrorCode.MAIL_ALREADY_SEND);
			foreach (long idx in friends)
			{
				Mail mail = new Mail
				{
					Idx = Accounts.NextIdx(),
					FromIdx = me.LordIdx,
					FromNick = me.NickName,
					Kind = FriendPointMailbox,
					Type = PresentMail,
					ItemType = FriendshipPoints,
					Value1 = FriendshipPointsPerMail.ToString(),
				};
				Accounts.ByIdx(idx).Mails.Add(mail);
				me.PointsSentTo.Add(idx);
			}
			return new JsonObject { ["send_count"] = me.PointsSentTo.Count };
		}

		/// <summary>
		/// The friends the lord sent friendship points to on its local day (a new day starts none).
		/// </summary>
		static List<long> PointsSentToday(Account me)
		{
			DateTime today = DateTime.UtcNow.AddMinutes(me.ZoneOffset).Date;
			if (me.PointsDay != today)
			{
				me.PointsDay = today;
				me.PointsSentTo.Clear();
			}
			return me.PointsSentTo;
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
