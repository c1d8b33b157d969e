using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a reveal of the newer gacha effects (the component on the spawned effect): it holds the
/// draw's results and the window that bought it, opens the gacha result window on them, and ends
/// the direction or buys again as that window answers. The results come out one marble a frame,
/// then the window shows them with its exit and buy-again buttons, as GachaDirector's sequence ends.
/// </summary>
public class NewGachaDirector : MonoBehaviour
{
	private List<GachaResultItem> _gachaResultItemList = new List<GachaResultItem>();
	private WindowType _callerWindowType = WindowType.NormalShop;
	private GachaDirector.RepurchasedHandler _repurchasedHandler;
	private GachaDirectGUI _gachaDirectGUI;

	public List<GachaResultItem> gachaResultItemList
	{
		get { return _gachaResultItemList; }
	}

	public WindowType GetCallerWindowType()
	{
		return _callerWindowType;
	}

	public void SetDirectionInfo(WindowType callerWindowType, List<GachaResultItem> gachaItemList, GachaDirector.RepurchasedHandler repurchasedHandler)
	{
		_callerWindowType = callerWindowType;
		_gachaResultItemList = gachaItemList;
		_repurchasedHandler = repurchasedHandler;

		_gachaDirectGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.Gacha) as GachaDirectGUI;
		_gachaDirectGUI.SetShopData(callerWindowType, _gachaResultItemList);
		_gachaDirectGUI.OnGuiCompleteGachaEvent -= OnCompleteGacha;
		_gachaDirectGUI.OnGuiCompleteGachaEvent += OnCompleteGacha;
		_gachaDirectGUI.OnGuiRePurchasedEvent -= OnRepurchased;
		_gachaDirectGUI.OnGuiRePurchasedEvent += OnRepurchased;
		StartCoroutine(OnSpitMarbles());
	}

	private IEnumerator OnSpitMarbles()
	{
		for (int i = 0; i < _gachaResultItemList.Count; i++)
		{
			yield return null;
			_gachaDirectGUI.SplitMarble();
		}
		_gachaDirectGUI.OnCompletedAnimation();
	}

	void OnDestroy()
	{
		if (_gachaDirectGUI != null)
		{
			_gachaDirectGUI.OnGuiCompleteGachaEvent -= OnCompleteGacha;
			_gachaDirectGUI.OnGuiRePurchasedEvent -= OnRepurchased;
		}
		// The shop that started the direction stops following its results, as GachaDirector's end does.
		if (GUIManager.instance != null && (_callerWindowType == WindowType.GachaShop || _callerWindowType == WindowType.NormalShop))
		{
			NormalShopGUI shopGUI = GUIManager.instance.GetWindow(_callerWindowType) as NormalShopGUI;
			if (shopGUI != null)
				shopGUI.RemoveGachGUIEvnet();
		}
	}

	/// <summary>The GUIs hidden for the direction come back and the direction ends.</summary>
	private void OnCompleteGacha()
	{
		if (GUIManager.instance.isActiveOffDirect)
		{
			GUIManager.instance.SetActiveForDirect(true);
		}
		GachaManager.instance.EndDirection();
	}

	/// <summary>
	/// The buy-again checks the price first, as GachaDirector's does: short of it, the box offers the shop, which leaves the
	/// direction as its Exit does before it opens.
	/// </summary>
	private void OnRepurchased()
	{
		ShopData shopData = GachaManager.instance.currentShopData;
		if (shopData != null && !ShopManager.instance.IsEnablePurchasePrice(shopData, () => _gachaDirectGUI.OnExitButton(null)))
			return;
		if (_repurchasedHandler != null)
		{
			_repurchasedHandler();
		}
	}
}
