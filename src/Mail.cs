using System;

/// <summary>
/// One mail as the server lists it: sender, kind and type of mail, the attached resource and its
/// nine text values, and when it expires.
/// </summary>
public class Mail
{
	public long mail_idx;
	public long from_idx;
	public string from_nick;
	public MailKind m_kind;
	public MailSendType m_type;
	public string m_value;
	public int item_type;
	public string item_value_01;
	public string item_value_02;
	public string item_value_03;
	public string item_value_04;
	public string item_value_05;
	public string item_value_06;
	public string item_value_07;
	public string item_value_08;
	public string item_value_09;
	public DateTime expire_date;
}
