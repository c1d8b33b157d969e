using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 21 (shops): a cash purchase goes to the store through the sign-in service's bridge, which
// answers unpaid; nothing is given and the transaction closes.
public class LobbyShopTests : IDisposable
{
	readonly System.IO.StringWriter log = new System.IO.StringWriter();

	public LobbyShopTests()
	{
		Engine.Reset();
		Engine.LogOutput = log;
		// The title scene holds the network manager (the bridge's answers go to it) and the packet lock.
		SceneFile.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "TitleScene.json"));
		ResourceManager.ClearLoadedAssetBundles();
		SetStatic(typeof(ShopDataManager), "_instance", null);
		SetStatic(typeof(CashPriceTableManager), "_instance", null);
	}

	public void Dispose()
	{
		SetStatic(typeof(ShopDataManager), "_instance", null);
		SetStatic(typeof(CashPriceTableManager), "_instance", null);
		Engine.Reset();
		Engine.LogOutput = Console.Out;
	}

	static void SetStatic(Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	// The decrypted data-table bundle, as AssetBundleManager would hold it (decryption needs the hidden key).
	static void HandDecryptedBundle(string table, string type, string rows)
	{
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", table, false);
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"" + table + "\": { \"type\": \"" + type + "\", \"fields\": { \"_data\": [ " + rows + " ] } } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssetBundleManager.instance, new object[] { path, bundle });
	}

	// The server allowed the purchase (OnShopInit kept the order, OnShopEnableBuy starts the checkout).
	[Fact]
	public void UnpaidCashPurchaseGivesNothingAndClosesTheTransaction()
	{
		HandDecryptedBundle("shopdata_cn", "ShopDataManager", "{ \"_shopId\": 4660, \"_cashPrice\": 60, \"_count\": 600, \"_name\": \"Jewels\" }");
		HandDecryptedBundle("cashpricetable_cn", "CashPriceTableManager", "{ \"_cashPrice\": 60, \"_cny\": 6 }");
		LordUserManager.instance.lordUser.cash = 100;
		InAppPurchaseManager.instance.orderNumber = 77;

		InAppPurchaseManager.instance.Purchase("1234");
		Engine.Frame();

		// The order went to the bridge at its price in fen.
		Assert.Contains("UnityCall:tryPurchase:", log.ToString());
		Assert.Contains("|77|600|", log.ToString());
		Assert.False(InAppPurchaseManager.instance.IABTransaction);
		Assert.Equal(0, InAppPurchaseManager.instance.orderNumber);
		Assert.False(PacketLockManager.instance.isAllPacketLock);
		Assert.False(PacketLockManager.isUserInputLock);
		Assert.Equal(100, LordUserManager.instance.lordUser.cash);
	}
}
