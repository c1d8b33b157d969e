/// <summary>
/// One row of the shop list table as the server sends it; title and description come in every
/// language, indexed by the language's number.
/// </summary>
public class ShopList
{
	public int sl_id;
	public int type;
	public int display_num;
	public string icon;
	public string npc_img;
	public int tag_new;
	public int tag_hot;
	public int tag_sale;
	public int res_type_01;
	public int res_type_02;
	public int res_type_03;
	public int res_type_04;
	public int product_origin;
	public string[] title;
	public string[] desc;
}
