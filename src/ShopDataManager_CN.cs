/// <summary>
/// Subclass of ShopDataManager whose empty constructor adds nothing of its own.
/// </summary>
public class ShopDataManager_CN : ShopDataManager
{
	public ShopDataManager_CN ()
	{
	}
}
