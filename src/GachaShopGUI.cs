using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gacha draw shop: the equipment draw products (the shop's equipment tab), bought and drawn
/// as in the normal shop.
/// </summary>
public class GachaShopGUI : NormalShopGUI
{
	protected override WindowType windowType
	{
		get { return WindowType.GachaShop; }
	}

	protected override List<ShopData> GetShopDataList()
	{
		return new List<ShopData>(System.Array.FindAll(ShopDataManager.instance.data, data => data.tap == (byte)ShopDataTabMenu.Equip));
	}
}
