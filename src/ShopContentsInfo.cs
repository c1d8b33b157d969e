/// <summary>
/// One shop entry as plain public fields: its shop code, tab and position, the item and count it
/// gives, its price, gacha weights, purchase limit, and name and description string arrays.
/// </summary>
public class ShopContentsInfo
{
	public string shop_code;
	public byte shop_content;
	public int tab_id;
	public int item_category;
	public string item_code;
	public int item_count;
	public int item_value;
	public int gacha_weight_no;
	public int gacha_weight_10;
	public string price_code;
	public int price_count;
	public int tab_pos;
	public int event_code;
	public string display_image;
	public byte display_order;
	public int frame;
	public int limit_type;
	public int limit_max;
	public string[] shop_name;
	public string[] shop_desc;
}
