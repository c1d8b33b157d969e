/// <summary>
/// Plain data for a monthly gift: its start date, shop code, remaining count and mail flag.
/// </summary>
public class CooCooGift
{
	public string monthly_start_date;
	public string shop_code;
	public int remain_count;
	public bool rev_mail;
}
