/*
 * Plays or skips the lobby result animation for the ship, small ship and island tweens. It then
 * opens an NPC dialog whose closing callback creates and opens the mini map popup and runs its
 * weekly stamp check. Whether the animation already played is stored per raid cycle through ES2
 * under a fixed key. The first enable in a cycle animates and saves the cycle number; later
 * enables snap each tween to its end value and open the dialog at once. The scenario click handler
 * is attached on enable and detached on disable.
 */
using UnityEngine;

public class WorldBossLobbyResultGUI : MonoBehaviour
{
	#region Property
	[SerializeField]
	private UIButton uiScenarioButton;

	[SerializeField]
	private GameObject uiShipObjParent;
	[SerializeField]
	private UISprite uiShipSprite;
	[SerializeField]
	private TweenPosition shipTweenPosition;

	[SerializeField]
	private GameObject uiMiniShipObjParent;
	[SerializeField]
	private TweenPosition miniShipTweenPosition;

	[SerializeField]
	private GameObject uiIslandObjParent;
	[SerializeField]
	private TweenPosition IslandTweenPosition;
	
	/// <summary>
	/// True when the saved cycle number equals the current raid cycle. It is set in
	/// UpdateWorldBossLobbyResultDirection and read later by UpdateWorldBossLobbyResultPopup to
	/// pick the dialog.
	/// </summary>
	private bool isShowResultDirection = false;
	#endregion // Property

	#region Init
	private void OnEnable()
	{
		// 시나리오 보기 버튼
		if (uiScenarioButton != null)
		{
			uiScenarioButton.titleText = StringTableManager.GetString(UIText.WorldBossLobbyScenarioTitle);
			// This subscription pairs with the removal in OnDisable, so each enable leaves one
			// handler attached.
			UIEventListener.Get(uiScenarioButton.gameObject).onClick += OnPressedScenarioButton;
		}

		UpdateWorldBossLobbyResultDirection();
	}

	private void OnDisable()
	{		
		if (uiScenarioButton != null)
		{
			UIEventListener.Get(uiScenarioButton.gameObject).onClick -= OnPressedScenarioButton;
		}
	}
	#endregion // Init

	#region UI
	/// <summary>
	/// 월드보스 로비 연출
	/// </summary>
	private void UpdateWorldBossLobbyResultDirection()
	{
		// Everything starts hidden and paused, so only the pieces chosen below appear;
		// uiScenarioButton and the three tweens must therefore be assigned.
		uiShipObjParent.SetActive(false);
		uiMiniShipObjParent.SetActive(false);
		uiIslandObjParent.SetActive(false);
		shipTweenPosition.enabled = false;
		miniShipTweenPosition.enabled = false;
		IslandTweenPosition.enabled = false;
		uiScenarioButton.gameObject.SetActive(false);

		string getSavePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowResultDirection");
		// A missing save file counts as not shown. For example, saved 12 with current cycle 12
		// means shown, while saved 11 means the animation plays again.
		isShowResultDirection = ES2.Exists(getSavePath) ? (ES2.Load<int>(getSavePath) == WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo) : false;

		if (!isShowResultDirection)
		{
			// A sailing ship with HP above zero, or a rescued player, gets the full ship sprite;
			// any other state shows the small ship.
			if ((WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Voyage && WorldBossRaidManager.instance.currentShipHp > 0) ||
				WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Rescued)
			{
				if (uiShipSprite != null)
				{
					if(WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Voyage && WorldBossRaidManager.instance.currentShipHp > 0)
					{
						// A player's own voyage uses the player's expedition level for the sprite;
						// a rescue uses the savior's level stored in the raid info.
						uiShipSprite.atlas = AtlasManager.GetAtlasAsExpeditionLevel(ExpeditionManager.instance.expeditionLevel);
						uiShipSprite.spriteName = SpriteManager.GetSpriteAsExpeditionLevel(ExpeditionManager.instance.expeditionLevel);
					}
					else
					{
						uiShipSprite.atlas = AtlasManager.GetAtlasAsExpeditionLevel(WorldBossRaidManager.instance.worldBossRaidInfo.saviorExLevel);
						uiShipSprite.spriteName = SpriteManager.GetSpriteAsExpeditionLevel(WorldBossRaidManager.instance.worldBossRaidInfo.saviorExLevel);			
					}
				}

				uiShipObjParent.SetActive(true);
				shipTweenPosition.enabled = true;
				// ResetToBeginning restarts the tween from its from value, so the animation plays
				// from the start each time it is shown.
				shipTweenPosition.ResetToBeginning();
			}
			else
			{
				uiMiniShipObjParent.SetActive(true);
				miniShipTweenPosition.enabled = true;
				miniShipTweenPosition.ResetToBeginning();
			}

			if(WorldBossRaidManager.instance.worldBossRaidInfo.endingState == 0 || 
			   WorldBossRaidManager.instance.worldBossRaidInfo.endingState == WorldBossEndingState.EndingNone)
			{
				uiIslandObjParent.SetActive(true);
				IslandTweenPosition.enabled = true;
				IslandTweenPosition.ResetToBeginning();
				// The result popup opens only when the island tween completes, so the dialog
				// follows the animation.
				IslandTweenPosition.OnCompleteEvent += UpdateWorldBossLobbyResultPopup;
			}
			else
			{
				uiIslandObjParent.SetActive(true);
				IslandTweenPosition.enabled = true;
				IslandTweenPosition.ResetToBeginning();
				IslandTweenPosition.OnCompleteEvent += UpdateWorldBossLobbyResultPopup;
				// The scenario button appears only when the raid has an ending state.
				uiScenarioButton.gameObject.SetActive(true);
			}

			// Saving the cycle number marks the animation as shown, so the next enable in this
			// cycle takes the snapping branch.
			ES2.Save<int>(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo, getSavePath);
		}
		else
		{
			if ((WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Voyage && WorldBossRaidManager.instance.currentShipHp > 0) ||
				WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Rescued)
			{
				if (uiShipSprite != null)
				{
					if(WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Voyage && WorldBossRaidManager.instance.currentShipHp > 0)
					{
						uiShipSprite.atlas = AtlasManager.GetAtlasAsExpeditionLevel(ExpeditionManager.instance.expeditionLevel);
						uiShipSprite.spriteName = SpriteManager.GetSpriteAsExpeditionLevel(ExpeditionManager.instance.expeditionLevel);
					}
					else
					{
						uiShipSprite.atlas = AtlasManager.GetAtlasAsExpeditionLevel(WorldBossRaidManager.instance.worldBossRaidInfo.saviorExLevel);
						uiShipSprite.spriteName = SpriteManager.GetSpriteAsExpeditionLevel(WorldBossRaidManager.instance.worldBossRaidInfo.saviorExLevel);			
					}
				}

				uiShipObjParent.SetActive(true);
				// Setting value to to places the ship at its
				// end position.
				shipTweenPosition.value = shipTweenPosition.to;
			}
			else
			{
				uiMiniShipObjParent.SetActive(true);
				miniShipTweenPosition.value = miniShipTweenPosition.to;
			}

			if(WorldBossRaidManager.instance.worldBossRaidInfo.endingState == 0 || 
			   WorldBossRaidManager.instance.worldBossRaidInfo.endingState == WorldBossEndingState.EndingNone)
			{
				uiIslandObjParent.SetActive(true);
				IslandTweenPosition.value = IslandTweenPosition.to;
			}
			else
			{
				uiIslandObjParent.SetActive(true);
				IslandTweenPosition.value = IslandTweenPosition.to;
				uiScenarioButton.gameObject.SetActive(true);
			}

			// With no tween to wait for, the popup opens right away.
			UpdateWorldBossLobbyResultPopup();
		}
	}

	/// <summary>
	/// 월드보스 결과 팝업
	/// </summary>
	private void UpdateWorldBossLobbyResultPopup()
	{
		// This default dialog is used when the animation was already shown. On the first showing,
		// one of two other dialogs is picked by the ending state.
		int npcDialogID = 104193;

		if(!isShowResultDirection)
		{
			if(WorldBossRaidManager.instance.worldBossRaidInfo.endingState == 0 || 
			   WorldBossRaidManager.instance.worldBossRaidInfo.endingState == WorldBossEndingState.EndingNone)
			{
				npcDialogID = 103681;
			}
			else
			{
				npcDialogID = 103425;
			}
		}

		// NPC 대화
		WorldBossRaidManager.instance.OpenWorldBossNPCDialog(npcDialogID,
		delegate
		{
			// 주간 스탬프 보상
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.WorldBossMiniMapPopup);
			// The create event has to register the window first, since the returned window is used
			// directly to open it and run the weekly stamp check.
			WorldBossMiniMapPopup minmapGUI = GUIManager.instance.GetWindow<WorldBossMiniMapPopup>(WindowType.WorldBossMiniMapPopup);
			minmapGUI.OpenWindow();
			minmapGUI.OpenWeeklyStampReward();
		});
	}
	#endregion // UI

	#region Event
	// 시나리오 버튼
	private void OnPressedScenarioButton(GameObject go)
	{
		// Clicks from any object other than the scenario button are ignored.
		if (uiScenarioButton.gameObject != go)
		{
			return ; 
		}

		// 던전이 없다면 return
		if (DungeonDataManager.GetData(6619264) == null)
		{
			return ; 
		}

		// 시나리오
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(6619280);
	}
	#endregion // Event
}
