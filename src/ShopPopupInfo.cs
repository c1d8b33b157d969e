using System;

/// <summary>
/// The server's record of one package popup the player was shown: the popup, when it was last
/// checked, and whether it is closed for good.
/// </summary>
public class ShopPopupInfo
{
	public int popup_code;
	public DateTime popup_date;
	public bool expired;
}
