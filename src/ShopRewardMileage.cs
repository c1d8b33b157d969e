/// <summary>
/// One row of the mileage reward table as the shop table packet sends it: the reward, the points
/// it needs, what it gives (kind and up to four values), and its texts in every language
/// (indexed by the language's number).
/// </summary>
public class ShopRewardMileage
{
	public int reward_id;
	public int needed_point;
	public int res_type;
	public string value_01;
	public string value_02;
	public string value_03;
	public string value_04;
	public string[] reward_title;
	public string[] reward_desc;
	public string icon_image;
}
