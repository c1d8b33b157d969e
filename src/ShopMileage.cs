/// <summary>
/// One row of the shop mileage table as the shop table packet sends it: the mileage points a
/// product (code in hex) gives when bought.
/// </summary>
public class ShopMileage
{
	public string shop_code;
	public int reward_point;
}
