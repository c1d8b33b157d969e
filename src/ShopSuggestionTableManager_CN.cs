/// <summary>
/// Subclass of ShopSuggestionTableManager whose empty constructor adds nothing of its own.
/// </summary>
public class ShopSuggestionTableManager_CN : ShopSuggestionTableManager
{
	public ShopSuggestionTableManager_CN ()
	{
	}
}
