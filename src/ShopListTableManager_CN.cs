/// <summary>
/// Subclass of ShopListTableManager whose empty constructor adds nothing of its own.
/// </summary>
public class ShopListTableManager_CN : ShopListTableManager
{
	public ShopListTableManager_CN ()
	{
	}
}
