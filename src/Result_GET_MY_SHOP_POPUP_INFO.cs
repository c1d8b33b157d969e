/*
 * Result holding a list of shop popup entries, null until filled.
 */
using System.Collections.Generic;

public class Result_GET_MY_SHOP_POPUP_INFO: ResultPacket
{
	public List<ShopPopupInfo> popup_list = null; // 팝업 리스트
}
