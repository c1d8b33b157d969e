/// <summary>
/// One package popup row of the shop table packet: ids, limits and button of the popup, and its
/// texts per language (indexed by the language enum value; three description lines each).
/// </summary>
public class ShopPackagePopup
{
	public int popup_id;
	public int package_group_id;
	public int popup_type;
	public int group_purchase_limit;
	public int package_purchase_limit;
	public int event_button;
	public string event_button_icon;
	public string[] popup_title;
	public string[][] popup_desc;
	public string[] button_title;
	public string group_color;
	public string group_img;
	public string package_order;
}
