/// <summary>
/// Result carrying the single ShopPopupInfo that was set.
/// </summary>
public class Result_SET_MY_SHOP_POPUP_INFO: ResultPacket
{
	public ShopPopupInfo popup = null; // 팝업
}
