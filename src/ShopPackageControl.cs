/// <summary>
/// One row of the package popup control table as the server sends it: which popup, how often it
/// shows, and the conditions on the lord that let it show (ids in hex). The misspelt names are
/// the server's.
/// </summary>
public class ShopPackageControl
{
	public int target_popup_id;
	public int show_type;
	public int show_num;
	public int show_days;
	public int show_reshowrate;
	public int condition_area;
	public int codition_dungeon_check_type;
	public string condition_dungeion_id;
	public int condition_totalcash;
	public int condition_totalcash_month;
	public int condition_lord_level_over;
	public int condition_lord_level_below;
	public int condition_quest;
	public int condition_dayofweek;
	public int condition_first_defeat;
	public string condition_creature_id;
	public int condition_creature_lv;
	public int condition_creature_rank;
	public int condition_equip_type;
	public int condition_equip_quality;
	public int condition_country;
	public int condition_purchasecheck_type;
	public int condition_purchasecheck_id;
	public int condition_monthly_delivery;
}
