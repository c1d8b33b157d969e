/// <summary>
/// A message box with a cost: the price beside its currency icon under the text.
/// </summary>
public class MessageBoxIconData : MessageBoxData
{
	public string priceText;
	public string subPriceText;
	public string iconName;

	/// <summary>
	/// An empty title falls back to the shop purchase title; a null handler is skipped.
	/// </summary>
	public void SetMessageBoxData(string title, string message, string price, string subPrice, string icon, DelegateResultHanlder resultHandler)
	{
		titleMessage = string.IsNullOrEmpty(title) ? StringTableManager.GetString(UIText.ShopPurchasePopupTitle) : title;
		messageText = message;
		priceText = price;
		subPriceText = subPrice;
		iconName = icon;
		messageBoxButtonType = MessageBoxShowType.OK_CANCEL;

		if (resultHandler != null)
		{
			OnResultHandler += resultHandler;
		}
	}
}
