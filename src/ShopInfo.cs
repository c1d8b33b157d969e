/// <summary>
/// One shop product row as the shop table packet sends it, column for column with ShopData; ids
/// and codes come as hex strings, name and description in every language (indexed by the
/// language's number).
/// </summary>
public class ShopInfo
{
	public string shop_code;
	public int category;
	public int count;
	public int count_bonus;
	public string package_code;
	public int package_group;
	public int item_category;
	public string item_code;
	public int first_bonus;
	public int equip_table;
	public int equip_table2;
	public int cash_price;
	public int cash_price_sale;
	public int gamecash_price;
	public int friend_price;
	public int coin_price;
	public int gold_price;
	public string item_code_price;
	public int item_price;
	public int tab;
	public string display_image;
	public int display_order;
	public int sell;
	public float sale;
	public int frame;
	public int icon_tag;
	public int sell_country;
	public int limit_type;
	public int limit_max;
	public int limit_hide;
	public int tab_id;
	public string[] shop_name;
	public string[] shop_desc;
	public string price_code;
}
