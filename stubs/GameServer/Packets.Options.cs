// Plain stand-in of the game's server: the option window's coupons (open while the server has any; use one; its goods arrive by mail).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		const int CouponNotFound = -450, CouponAlreadyUsed = -451;

		/// <summary>
		/// The coupons by code, set by the server's operators (or a test): the mail each one sends
		/// to the lord that uses it.
		/// </summary>
		public readonly Dictionary<string, Mail> Coupons = new Dictionary<string, Mail>();

		void AddOptionHandlers()
		{
			Add("USE_COUPON_CN", UseCoupon);
			Add("GET_COUPON_OPEN_INFO", r => new JsonObject { ["is_open"] = Coupons.Count > 0 });
		}

		/// <summary>
		/// Sends the coupon's mail to the lord, once per lord; an error for an unknown code or a
		/// coupon this lord used.
		/// </summary>
		JsonObject UseCoupon(Request request)
		{
			Account account = request.Account;
			string code = request.Str("coupon_code") ?? string.Empty;
			Mail mail;
			if (!Coupons.TryGetValue(code, out mail))
				return Error(CouponNotFound);
			if (account.UsedCoupons.Contains(code))
				return Error(CouponAlreadyUsed);
			account.UsedCoupons.Add(code);
			account.Mails.Add(new Mail { Idx = Accounts.NextIdx(), Kind = mail.Kind, Type = mail.Type, ItemType = mail.ItemType, Value1 = mail.Value1, Value2 = mail.Value2 });
			return new JsonObject();
		}
	}
}
