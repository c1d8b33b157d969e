/*
 * Turns a server Mail record into a read-only client view. It holds the mail and sender ids, the
 * send and resource types, a type value, nine content strings, a local expiry time and a display
 * sender name. All the work happens in the constructor: the send type decides how m_value is
 * parsed and where the sender name comes from, and the resource type adjusts the content slots.
 * Only isExpired can change afterwards, through its setter.
 */
using UnityEngine;
using System;
using System.Text;

#region Mail Data

public class MailInfo
{
	private long _mailID;
	private long _senderID;
	private string _senderName;
	private MailSendType _mailSendType;
	private ServerResourceType _serverResourceType;
	private int _typeValue;
	/// <summary>
	/// One slot for each item_value field, in order. The indexer reads them by position 0 to 8
	/// without its own bounds check.
	/// </summary>
	private string[] _content = new string[9]; 
	private DateTime _leftTime;
	private bool _isExpired = false;
	
	
	public MailInfo(Mail mail)
	{
		_mailID = mail.mail_idx;
		_senderID = mail.from_idx;
		// m_value is read as decimal when possible (0 otherwise); types that carry it as hex
		// re-parse it below.
		int.TryParse(mail.m_value, out _typeValue);
		_mailSendType = mail.m_type;
		_serverResourceType = (ServerResourceType)mail.item_type;
		
		_content[0] = mail.item_value_01;
		_content[1] = mail.item_value_02;
		_content[2] = mail.item_value_03;
		_content[3] = mail.item_value_04;
		_content[4] = mail.item_value_05;
		_content[5] = mail.item_value_06;
		_content[6] = mail.item_value_07;
		_content[7] = mail.item_value_08;
		_content[8] = mail.item_value_09;

		// The expiry is converted to local time, then shifted by UtilFunc.serverTimeOffset
		// minutes.
		_leftTime = mail.expire_date.ToLocalTime().AddMinutes(UtilFunc.serverTimeOffset);

		// For these send types the decimal value read above is overwritten with the hexadecimal
		// reading of the same string.
		if(_mailSendType == MailSendType.TimeEventReward || _mailSendType == MailSendType.Present
			||mail.m_type == MailSendType.GuildEvent)
		{
			_typeValue = DataFunc.ConvertHexU32(mail.m_value);
		}
		
		if(_serverResourceType == ServerResourceType.Monster)
		{
			// A monster reward with an empty second slot gets "1" there.
			if(_content[1].CompareTo(string.Empty) == 0)
			{
				_content[1] = "1";
			}
		}
		else if(_serverResourceType == ServerResourceType.String)
		{
			// String mails join all nine parts in order into slot 0. Slots 1 to 8 keep their
			// separate parts.
			StringBuilder strBuilder = new StringBuilder();
			
			strBuilder.Append(mail.item_value_01);
			strBuilder.Append(mail.item_value_02);
			strBuilder.Append(mail.item_value_03);
			strBuilder.Append(mail.item_value_04);
			strBuilder.Append(mail.item_value_05);
			strBuilder.Append(mail.item_value_06);
			strBuilder.Append(mail.item_value_07);
			strBuilder.Append(mail.item_value_08);
			strBuilder.Append(mail.item_value_09);
			
			_content[0] = strBuilder.ToString();
		}

		if (mail.m_type == MailSendType.Shop)
		{
			int shopID = DataFunc.ConvertHexU32(mail.m_value);
			ShopData shopData = ShopDataManager.GetData(shopID);
			// The two monthly-delivery shop ids are checked before the general shop name. If none
			// matches and no shop data exists, the sender name stays null.
			if (shopID == ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Normal).shopId)
				_senderName = StringTableManager.GetString(UIText.MonthlyDeliveryMessageWhenGotJewel);
			else if (shopID == ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew).shopId)
				_senderName = StringTableManager.GetString(UIText.MonthlyDeliveryMessageWhenGotRenew);
			else if(shopData != null)
				_senderName = shopData.name;
		}
		else if(_mailSendType == MailSendType.ShopEvent)
		{
			_senderName = StringTableManager.GetString(UIText.PaymentMailRewardTitle);
		}
		else if (_mailSendType == MailSendType.ShopContents)
		{
			int shopID = DataFunc.ConvertHexU32(mail.m_value);
			ShopContentsData shopData = Array.Find(ShopContentsDataManager.instance.data, element => element.shopId == shopID);
			if (shopData != null)
				_senderName = shopData.name;
		}
		else
		{
			// Sender ids -2 and -3 show the game-master string, and -100 shows the cheat string.
			// Any other id uses the sender's nickname.
			if(_senderID == -2 || _senderID == -3)
			{
				_senderName = StringTableManager.GetString(UIText.CommonGameMaster);
			}
			else if(_senderID == -100)
			{
				_senderName = StringTableManager.GetString(UIText.CommonCheat);
			}
			else
			{
				_senderName = mail.from_nick;
			}
		}
	}
	
	public long mailID{ get {return _mailID;}}
	public long senderID{ get {return _senderID;}}
	public string senderName{ get {return _senderName;}}
	public MailSendType mailSendType{ get {return _mailSendType;}}
	public ServerResourceType serverResourceType{ get {return _serverResourceType;}}
	public int typeValue{ get {return _typeValue;}}
	public DateTime leftTime{ get {return _leftTime;} }
	/// <summary>
	/// Starts false and is changed only by callers through this setter.
	/// </summary>
	public bool isExpired{ get {return _isExpired;} set {_isExpired = value;} } 
	public string this[int index] { get { return _content[index]; } }
}

#endregion
