/// <summary>
/// One row of the shop suggestion table as the server sends it; title and description come in
/// every language, indexed by the language's number.
/// </summary>
public class ShopSuggestion
{
	public int sg_id;
	public int type;
	public string start_date;
	public string end_date;
	public int item_type;
	public int img_type;
	public string shop_code;
	public string place;
	public int display_num;
	public string image;
	public string image_2nd;
	public string image_3rd;
	public string[] title;
	public string[] desc;
}
