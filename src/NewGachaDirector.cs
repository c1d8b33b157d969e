using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a reveal of the newer gacha effects (the component on the spawned effect): it holds the
/// draw's results and the window that bought it, opens the gacha result window on them, and ends
/// the direction or buys again as that window answers.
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
	}

	void OnDestroy()
	{
		if (_gachaDirectGUI != null)
		{
			_gachaDirectGUI.OnGuiCompleteGachaEvent -= OnCompleteGacha;
			_gachaDirectGUI.OnGuiRePurchasedEvent -= OnRepurchased;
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

	private void OnRepurchased()
	{
		if (_repurchasedHandler != null)
		{
			_repurchasedHandler();
		}
	}
}
