/// <summary>
/// An equipment set sale of the shop info reply: the product, its icon and banner, the five set
/// groups it offers, and the event texts (string ids in hex).
/// </summary>
public class ShopSetEquipEvent
{
	public int event_no;
	public string shop_code;
	public string shop_icon;
	public string set_group_code_01;
	public string set_group_code_02;
	public string set_group_code_03;
	public string set_group_code_04;
	public string set_group_code_05;
	public string title_label;
	public int event_on;
	public string event_title;
	public string event_desc;
	public string popup_image;
	public string banner_image;
	public int banner_title;
}
