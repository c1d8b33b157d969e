/*
 * Drives the world-boss lobby's port menu. When enabled, it titles five optional buttons from the
 * string table and hooks their clicks. It also mirrors the ship's repair state in a repair icon
 * and a per-frame countdown label. Each click handler acts only while the raid info's cycleState
 * is 0; depending on the button it opens a dungeon detail, a repair window, a crystal window or a
 * parts grade-up window, or requests a shop list. OnEnable and OnDisable pair every hookup with
 * its removal, including the world-boss event subscription that calls UpdateDisplay when repair or
 * boss info changes.
 */
using System;
using UnityEngine;

public class WorldBossLobbyPortGUI : MonoBehaviour
{
	[SerializeField]
	private UIButton uiScenarioButton;

	[SerializeField]
	private UIButton uiRepairShopButton;

	[SerializeField]
	private GameObject uiRepairIconParent;

	[SerializeField]
	private UILabel uiRepairLeftTimeLabel;

	[SerializeField]
	private UIButton uiCrystalLabButton;

	[SerializeField]
	private UIButton uiShopButton;

	[SerializeField]
	private UIButton uiPartsGradeUpButton;

	private void OnEnable()
	{
		if (uiScenarioButton != null)
		{
			uiScenarioButton.titleText = StringTableManager.GetString(UIText.WorldBossLobbyScenarioTitle);
			// Delegate.Combine appends to any handler already on the listener, so the matching
			// Delegate.Remove in OnDisable keeps repeated enables from firing the handler twice.
			UIEventListener l = UIEventListener.Get(uiScenarioButton.gameObject);
			l.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(l.onClick, new UIEventListener.VoidDelegate(OnPressedScenarioButton));
		}
		if (uiRepairShopButton != null)
		{
			uiRepairShopButton.titleText = StringTableManager.GetString(UIText.WorldBossLobbyRepairShopTitle);
			UIEventListener l2 = UIEventListener.Get(uiRepairShopButton.gameObject);
			l2.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(l2.onClick, new UIEventListener.VoidDelegate(OnPressedRepairShopButton));
		}
		if (uiCrystalLabButton != null)
		{
			uiCrystalLabButton.titleText = StringTableManager.GetString(UIText.WorldBossLobbyCrystalLabTitle);
			UIEventListener l3 = UIEventListener.Get(uiCrystalLabButton.gameObject);
			l3.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(l3.onClick, new UIEventListener.VoidDelegate(OnPressedCrystalLabButton));
		}
		if (uiShopButton != null)
		{
			uiShopButton.titleText = StringTableManager.GetString(UIText.WorldBossLobbyShopTitle);
			UIEventListener l4 = UIEventListener.Get(uiShopButton.gameObject);
			l4.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(l4.onClick, new UIEventListener.VoidDelegate(OnPressedShopButton));
		}
		if (uiPartsGradeUpButton != null)
		{
			uiPartsGradeUpButton.titleText = StringTableManager.GetString(UIText.FlyingShipPartsTitle);
			UIEventListener l5 = UIEventListener.Get(uiPartsGradeUpButton.gameObject);
			l5.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(l5.onClick, new UIEventListener.VoidDelegate(OnPressedPartsGradeUpButton));
		}
		// Sets the icon once on enable; later changes arrive through the OnUpdateWorldBoss
		// subscription added next.
		UpdateDisplay();
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateWorldBossEventInfo;
	}

	private void OnDisable()
	{
		if (uiScenarioButton != null)
		{
			UIEventListener l = UIEventListener.Get(uiScenarioButton.gameObject);
			// Removal works because a new delegate to the same instance method compares equal to
			// the one added in OnEnable.
			l.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(l.onClick, new UIEventListener.VoidDelegate(OnPressedScenarioButton));
		}
		if (uiRepairShopButton != null)
		{
			UIEventListener l2 = UIEventListener.Get(uiRepairShopButton.gameObject);
			l2.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(l2.onClick, new UIEventListener.VoidDelegate(OnPressedRepairShopButton));
		}
		if (uiCrystalLabButton != null)
		{
			UIEventListener l3 = UIEventListener.Get(uiCrystalLabButton.gameObject);
			l3.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(l3.onClick, new UIEventListener.VoidDelegate(OnPressedCrystalLabButton));
		}
		if (uiShopButton != null)
		{
			UIEventListener l4 = UIEventListener.Get(uiShopButton.gameObject);
			l4.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(l4.onClick, new UIEventListener.VoidDelegate(OnPressedShopButton));
		}
		if (uiPartsGradeUpButton != null)
		{
			UIEventListener l5 = UIEventListener.Get(uiPartsGradeUpButton.gameObject);
			l5.onClick = (UIEventListener.VoidDelegate)Delegate.Remove(l5.onClick, new UIEventListener.VoidDelegate(OnPressedPartsGradeUpButton));
		}
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateWorldBossEventInfo;
	}

	private void Update()
	{
		// The countdown runs only while the icon exists, is active and the ship is repairing, so
		// the visibility choice made by UpdateDisplay also gates this per-frame work.
		if (!(uiRepairIconParent != null) || !uiRepairIconParent.activeSelf || !WorldBossRaidManager.instance.worldBossShipInfo.isRepairing)
		{
			return;
		}
		// Prefers the game-start-based clock and falls back to UtcNow only when that clock returns
		// DateTime.MinValue; GetUTCNow in the repair window uses the same rule.
		DateTime dateTime = UtilFunc.GetUtcNow();
		if (UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart() != DateTime.MinValue)
		{
			dateTime = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
		}
		TimeSpan timeSpan = WorldBossRaidManager.instance.worldBossShipInfo.repairEndTime.Subtract(dateTime);
		// Once the end time has passed, the label shows zeros instead of a negative span. For
		// example, 1 day 2 h 30 min 40 s left formats as Days 1, Hours 2, Minutes 30, with the
		// seconds dropped.
		if (timeSpan.Ticks <= 0)
		{
			if (uiRepairLeftTimeLabel != null)
			{
				uiRepairLeftTimeLabel.text = string.Format(StringTableManager.GetString(UIText.WorldBossRepair_RemainTime), 0, 0, 0);
			}
		}
		else if (uiRepairLeftTimeLabel != null)
		{
			uiRepairLeftTimeLabel.text = string.Format(StringTableManager.GetString(UIText.WorldBossRepair_RemainTime), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
		}
	}

	/// <summary>
	/// Hides the icon first and shows it again only while repairing, so a finished repair leaves it
	/// hidden.
	/// </summary>
	public void UpdateDisplay()
	{
		if (uiRepairIconParent != null)
		{
			uiRepairIconParent.SetActive(value: false);
		}
		if (WorldBossRaidManager.instance.worldBossShipInfo.isRepairing && uiRepairIconParent != null)
		{
			uiRepairIconParent.SetActive(value: true);
		}
	}

	private void OnPressedScenarioButton(GameObject go)
	{
		// Each handler checks that the clicked object is its own button and that cycleState is 0;
		// otherwise the click does nothing.
		if (!(uiScenarioButton.gameObject != go) && WorldBossRaidManager.instance.worldBossRaidInfo.cycleState == 0)
		{
			// The detail view opens only when DungeonDataManager has data for this fixed dungeon
			// id.
			if (DungeonDataManager.GetData(6619264) != null)
			{
				GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(6619264);
			}
		}
	}

	private void OnPressedRepairShopButton(GameObject go)
	{
		if (!(uiRepairShopButton.gameObject != go) && WorldBossRaidManager.instance.worldBossRaidInfo.cycleState == 0)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.WorldBossLobbyRepairGUI);
			// SetData runs before OpenWindow so the repair window is set to its BASE layout before
			// it is opened.
			WorldBossLobbyRepairGUI worldBossLobbyRepairGUI = GUIManager.instance.GetWindow(WindowType.WorldBossLobbyRepairGUI) as WorldBossLobbyRepairGUI;
			worldBossLobbyRepairGUI.SetData(WorldBossLobbyRepairGUI.Spwan.BASE);
			worldBossLobbyRepairGUI.OpenWindow();
		}
	}

	private void OnPressedCrystalLabButton(GameObject go)
	{
		if (!(uiCrystalLabButton.gameObject != go) && WorldBossRaidManager.instance.worldBossRaidInfo.cycleState == 0)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.WorldBossLobbyCrystalGUI);
			WorldBossLobbyCrystalGUI worldBossLobbyCrystalGUI = GUIManager.instance.GetWindow(WindowType.WorldBossLobbyCrystalGUI) as WorldBossLobbyCrystalGUI;
			worldBossLobbyCrystalGUI.OpenWindow();
		}
	}

	private void OnPressedShopButton(GameObject go)
	{
		if (!(uiShopButton.gameObject != go) && WorldBossRaidManager.instance.worldBossRaidInfo.cycleState == 0)
		{
			// The shop type and list table id are assigned first, ahead of the network request for
			// the shop list.
			ShopSuggestionTableManager.instance.ShopType = ShopType.NormalShop;
			ShopManager.instance.ShopListTableID = 1306;
			NetworkManager.instance.SendShopDataList();
		}
	}

	private void OnPressedPartsGradeUpButton(GameObject go)
	{
		if (!(uiPartsGradeUpButton.gameObject != go) && WorldBossRaidManager.instance.worldBossRaidInfo.cycleState == 0)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.FlyingShipPartsGradeUPGUI);
			FlyingShipPartsGradeUPGUI window = GUIManager.instance.GetWindow<FlyingShipPartsGradeUPGUI>(WindowType.FlyingShipPartsGradeUPGUI);
			// Both the button sound and the opening are skipped if the window lookup returns null.
			if (window != null)
			{
				SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
				window.OpenWindow();
			}
		}
	}

	private void OnUpdateWorldBossEventInfo(WorldBossEvent worldBossEvent)
	{
		// Any other world-boss event is ignored here.
		if (worldBossEvent == WorldBossEvent.SHIP_REPAIR_USE_TIME || worldBossEvent == WorldBossEvent.SHIP_REPAIR_USE_CASH || worldBossEvent == WorldBossEvent.WorldBossGetWorldBossInfo)
		{
			UpdateDisplay();
		}
	}
}
