/*
 * Carries the inputs for the enchant popup: a title, a message, owned and required gold and smelt
 * amounts, icon sprite names and a result callback, with the required amounts also preformatted as
 * price strings for display.
 */
using UnityEngine;

//! 합성석 데이터.
public class MessageBoxEnchantData : MessageBoxData
{
	public string goldIconName = null;
	public string goldPriceText	= null;

	public string smeltIconName = null;
	public string smeltPriceText = null;

	public int haveGold;
	public int needGold;

	// smelt.
	public int haveSmelt;
	public int needSmelt;

	//! Constructor.
	public MessageBoxEnchantData()
		: base()
	{
	}

	public void SetMessageBoxData(string title,string message, int haveGold, int needGold, int haveSmelt, int needSmelt, 
	                              string goldIcon, string smeltIcon, 
	                              DelegateResultHanlder resultHandler)
	{
		// A null or empty title falls back to the shop purchase popup title.
		if(string.IsNullOrEmpty(title) == true)
		{
			title = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);
		}
		titleMessage = title;

		goldPriceText = string.Format(StringTableManager.GetString(UIText.StatInteger), needGold);
		smeltPriceText = string.Format(StringTableManager.GetString(UIText.StatInteger), needSmelt);

		this.haveGold = haveGold;
		this.needGold = needGold;
		this.haveSmelt = haveSmelt;
		this.needSmelt = needSmelt;

		goldIconName = goldIcon;
		smeltIconName = smeltIcon;

		messageText = message;

		if(resultHandler != null)
		{
			// Handlers accumulate with +=, so calling this twice on one object registers both.
			OnResultHandler += resultHandler;
		}
	}
}
