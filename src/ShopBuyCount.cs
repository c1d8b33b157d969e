/// <summary>
/// A shop product the lord has bought before (for first-purchase bonuses).
/// </summary>
public class ShopBuyCount
{
	public int shop_code;
}
