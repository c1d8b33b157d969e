/*
 * Creates and registers the popup windows used in the lobby and dungeon scenes, driven by GUI
 * events. Awake subscribes OnGUIEvent to the EventGenerator singleton and OnDestroy unsubscribes
 * it. CreateGUI builds three windows under this object's own transform. OnGUIEvent either builds
 * one of many popup types under the parent transform on a Create event, or passes a Destory event
 * to DestroyGUI. Every window created here is stored in registeredWindows under its WindowType, a
 * member inherited from GUIPrefabs, and events are ignored outside the Lobby and Dungeon scene
 * types.
 */
using UnityEngine;

/// <summary>
/// Subclass of GUIPrefabs that supplies the mapping from each handled WindowType to the concrete
/// GUI component created for it.
/// </summary>
public class UnionGUIPrefabs : GUIPrefabs	// 연합
{
    /// <summary>
    /// Subscribing in Awake puts the handler in place before other objects' Start code can raise
    /// GUI events; EventGenerator.instance must already exist here, or the member access throws.
    /// </summary>
    private void Awake() { EventGenerator.instance.OnGUIEvent += OnGUIEvent; }
    /// <summary>
    /// Unsubscribing keeps the event from calling back into this object after it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        // The null check covers teardown orders in which the EventGenerator singleton is already
        // gone when this object is destroyed.
        if (EventGenerator.instance != null) { EventGenerator.instance.OnGUIEvent -= OnGUIEvent; }
    }

    //=========================================================================================

    /** 팝업 프리팹 생성 */
    //=========================================================================================
	public void CreateGUI()
	{
		// These windows are parented to this object itself, while the popups created in OnGUIEvent
		// go under this object's parent.
		Transform t = this.transform;
		registeredWindows[WindowType.Chatting] = GUIManager.instance.CreateGUI<ChattingPopupGUI>( WindowType.Chatting, t );
        registeredWindows[WindowType.SystemNotification] = GUIManager.instance.CreateGUI<SystemNotificationGUI>( WindowType.SystemNotification, t );
        // Only the toast variant of the daily window is created here; the popup and renew variants
        // are created on demand through OnGUIEvent.
        registeredWindows[WindowType.DailyCoocooToastGUI] = GUIManager.instance.CreateGUI<DailyCoocooToastGUI>( WindowType.DailyCoocooToastGUI, t );
    }

	//=========================================================================================
	private void OnGUIEvent(GUIEventType guiEvent, WindowType windowType)
	{
		// Scene gate: in any scene type other than Lobby or Dungeon the handler returns before
		// checking the event, so neither creation nor destruction happens there.
		if (GameApp.instance.gameSceneType != GameSceneType.Lobby && GameApp.instance.gameSceneType != GameSceneType.Dungeon)
		{ return; }

		// 팝업 제거 이벤트
		if (guiEvent == GUIEventType.Destory)
		{ DestroyGUI(windowType); return; }

		// 팝업 생성 이벤트
		if (guiEvent == GUIEventType.Create)
		{
			// Event-driven popups are attached to the parent's transform rather than this
			// object's; this requires the object to have a parent, since transform.parent is
			// dereferenced directly.
			Transform t = base.gameObject.transform.parent.transform;
			// Unknown or unlisted WindowType values reach the default case, and nothing is created
			// or registered.
			switch (windowType)
			{
				// Dialog, DungeonResult, GameOver and PauseInGameGUI are kept single-instance:
				// GUIManager.GetWindow is asked first and a new window is created and registered
				// only when it returns null, so a repeated Create leaves the existing window and
				// its registry entry unchanged.
				case WindowType.Dialog:					{ WindowGUI window = GUIManager.instance.GetWindow(windowType); if (window == null) { registeredWindows[windowType] = GUIManager.instance.CreateGUI<DialogGUI>(windowType, t); } } break;
                case WindowType.DungeonResult:          { WindowGUI window = GUIManager.instance.GetWindow(windowType); if (window == null) { registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonResultGUI>(windowType, t); } } break;
				case WindowType.GameOver:				{ WindowGUI window = GUIManager.instance.GetWindow(windowType); if (window == null) { registeredWindows[windowType] = GUIManager.instance.CreateGUI<GameOverGUI>(windowType, t); } } break;
                case WindowType.PauseInGameGUI:         { WindowGUI window = GUIManager.instance.GetWindow(windowType); if (window == null) { registeredWindows[windowType] = GUIManager.instance.CreateGUI<PauseInGameGUI>(windowType, t); } } break;
                // From here on, creation is unconditional: each Create event builds a new
                // instance, and the registry entry for that type is overwritten with the newest
                // one, so only the latest window of a type is reachable through registeredWindows.
                case WindowType.RewardPopup:            registeredWindows[windowType] = GUIManager.instance.CreateGUI<RewardPopupGUI>(windowType, t); break;
                case WindowType.RewardIconPopup:        registeredWindows[windowType] = GUIManager.instance.CreateGUI<RewardIconPopupGUI>(windowType, t); break;
                case WindowType.RewardRecruitPopup:     registeredWindows[windowType] = GUIManager.instance.CreateGUI<RewardRecruitPopupGUI>(windowType, t); break;
                case WindowType.MonsterDetailPopup:     registeredWindows[windowType] = GUIManager.instance.CreateGUI<MonsterDetailPopup>(windowType, t); break;
                case WindowType.ItemDetailPopup:        registeredWindows[windowType] = GUIManager.instance.CreateGUI<ItemDetailPopup>(windowType, t); break;
                case WindowType.MileageRewardDetailPopup: registeredWindows[windowType] = GUIManager.instance.CreateGUI<MileageRewardDetailPopup>(windowType, t); break;
                case WindowType.RewardDetailPopup:      registeredWindows[windowType] = GUIManager.instance.CreateGUI<RewardDetailPopup>(windowType, t); break;
                case WindowType.HeroStatDetailPopup:    registeredWindows[windowType] = GUIManager.instance.CreateGUI<HeroStatDetailPopup>(windowType, t); break;
                // The key name and the component type differ here; the switch, not the name,
                // decides which class is instantiated.
                case WindowType.EquipmenInfoPopup:      registeredWindows[windowType] = GUIManager.instance.CreateGUI<EquipmentInfoPopupGUI>(windowType, t); break;
                case WindowType.RuneInfoPopup:          registeredWindows[windowType] = GUIManager.instance.CreateGUI<RuneInfoPopupGUI>(windowType, t); break;
                case WindowType.FriendRequestPopup:     registeredWindows[windowType] = GUIManager.instance.CreateGUI<FriendRequestPopupGUI>(windowType, t); break;
                // The MessageBoxGUI cases map one key to the component class of the same name,
                // each a separate window type with its own registry slot.
                case WindowType.MessageBoxGUIIcon:      registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUIIcon>(windowType, t); break;
                case WindowType.MessageBoxGUITwoIcon:   registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUITwoIcon>(windowType, t); break;
                case WindowType.MessageBoxGUIEnchant:   registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUIEnchant>(windowType, t); break;
                case WindowType.MessageBoxGUICount:   registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUICount>(windowType, t); break;
                case WindowType.MessageBoxGUISkipTutorial:  registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUISkipTutorial>(windowType, t); break;
                case WindowType.MessageBoxGUIComplete:  registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUIComplete>(windowType, t); break;
                case WindowType.MessageBoxGUIPauseApp:    registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUIPauseApp>(windowType, t); break;
                case WindowType.MessageBoxGUIResultAlram: registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUIResultAlram>(windowType, t); break;
                case WindowType.MessageBoxGUITip:       registeredWindows[windowType] = GUIManager.instance.CreateGUI<MessageBoxGUITip>(windowType, t); break;
                case WindowType.CharacterDetailPopupGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<CharacterDetailPopupGUI>(windowType, t); break;
                // Another case where key and component names differ: GuildRaidMapBonusPopupGUI
                // creates a GuildRaidMapBonusPopupUI.
                case WindowType.GuildRaidMapBonusPopupGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuildRaidMapBonusPopupUI>(windowType, t); break;
                case WindowType.PurchaseRestoration:    registeredWindows[windowType] = GUIManager.instance.CreateGUI<PurchaseRestorationPopGUI>(windowType, t); break;
                case WindowType.CharacterSkillDetailPopup: registeredWindows[windowType] = GUIManager.instance.CreateGUI<CharacterSkillDetailPopup>(windowType, t); break;
                case WindowType.UserReviewPopupGUI:     registeredWindows[windowType] = GUIManager.instance.CreateGUI<UserReviewPopupGUI>(windowType, t); break;
                case WindowType.DailyCoocooPopupGUI:    registeredWindows[windowType] = GUIManager.instance.CreateGUI<DailyCoocooPopupGUI>(windowType, t); break;
                case WindowType.DailyCoocooRenewPopupGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<DailyCoocooRenewPopupGUI>(windowType, t); break;
                case WindowType.MonthlyDeliveryPopupGUI:  registeredWindows[windowType] = GUIManager.instance.CreateGUI<MonthlyDeliveryPopupGUI>(windowType, t); break;
                case WindowType.MonthlyDeliveryBuyGUI:  registeredWindows[windowType] = GUIManager.instance.CreateGUI<MonthlyDeliveryBuyGUI>(windowType, t); break;
                case WindowType.DimensionBreakDirectionPopup: registeredWindows[windowType] = GUIManager.instance.CreateGUI<DimensionBreakDirectionPopup>(windowType, t); break;
                case WindowType.OwnProperty: registeredWindows[windowType] = GUIManager.instance.CreateGUI<OwnPropertyGUI>(windowType, t); break;
                case WindowType.CheckAgeLimit: registeredWindows[windowType] = GUIManager.instance.CreateGUI<CheckAgeLimit>(windowType, t); break;
                case WindowType.ShopCheckGoods: registeredWindows[windowType] = GUIManager.instance.CreateGUI<ShopCheckGoods>(windowType, t); break;
                case WindowType.VoicePatchGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<VoicePatchGUI>(windowType, t); break;
                case WindowType.RepeatPlayGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<RepeatPlayGUI>(windowType, t); break;
                case WindowType.RepeatPlayRewardGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<RepeatPlayRewardGUI>(windowType, t); break;
                case WindowType.SweepPlayStartGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<SweepPlayStartGUI>(windowType, t); break;
                case WindowType.SweepPlayRewardGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<SweepPlayRewardGUI>(windowType, t); break;
                case WindowType.PackageInfoPopupGUIv1: registeredWindows[windowType] = GUIManager.instance.CreateGUI<PackageInfoPopupGUIv1>(windowType, t); break;
                // Both guide quest keys map to classes without the Popup part of the key name:
                // GuideQuestGUI and GuideQuestInfoGUI.
                case WindowType.GuideQuestPopupGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuideQuestGUI>(windowType, t); break;
                case WindowType.GuideQuestInfoPopupGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<GuideQuestInfoGUI>(windowType, t); break;
                case WindowType.DefenseRewardGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<DefenseRewardGUI>(windowType, t); break;
                case WindowType.PVPOffenseRewardPopup: registeredWindows[windowType] = GUIManager.instance.CreateGUI<PVPOffenseRewardPopup>(windowType, t); break;
                case WindowType.VideoPlayerGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<VideoPlayerGUI>(windowType, t); break;
                case WindowType.PresentationGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<PresentationGUI>(windowType, t); break;
                case WindowType.TutorialStrategyInfoGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<TutorialStrategyInfoGUI>(windowType, t); break;
                // GrowStrongDetailPopupGUI instantiates GrowStrongDetailHelpTipGUI, so searching
                // for a class named after the key will not find it.
                case WindowType.GrowStrongDetailPopupGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<GrowStrongDetailHelpTipGUI>(windowType, t); break;
                // The world boss raid reward key creates a DungeonResultWorldBossGUI, which is
                // separate from the DungeonResult case above and has no existing-window check.
                case WindowType.WorldBossRaidRewardGUI: registeredWindows[windowType] = GUIManager.instance.CreateGUI<DungeonResultWorldBossGUI>(windowType, t); break;
                // Falling through here makes the event a no-op for this handler; adding a new
                // popup type requires a case above so it is created and registered.
                default: break;
			}
		}
	}

}
