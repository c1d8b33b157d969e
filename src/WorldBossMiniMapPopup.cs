/*
 * Fills the world boss mini map window with localized texts, the total score and one stamp per
 * voyage. OpenWindow registers the close button listener and an input controller popup action, and
 * CloseWindow removes both. OpenWeeklyStampReward is a separate call that shows a reward message
 * once per raid day, tracked through ES2 by packing the cycle and day into one number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldBossMiniMapPopup : WindowGUI
{
	#region Property
	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel messageLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UILabel uiTotalScoreTitleLabel;

	[SerializeField]
	private UILabel uiTotalScoreLabel;

	[SerializeField]
	private List<SpriteOnOff> uiPointList = new List<SpriteOnOff>();
	#endregion // Property

	#region UI
	public override bool OpenWindow()
	{
		// 타이틀
		if (titleLabel != null)
		{
			titleLabel.text = StringTableManager.GetString(UIText.WorldBossMiniMapPopupTitle);
		}

		// 메세지
		if (messageLabel != null)
		{
			messageLabel.text = StringTableManager.GetString(UIText.WorldBossMiniMapPopupMessage);
		}

		// 타이틀
		if (uiTotalScoreTitleLabel != null)
		{
			uiTotalScoreTitleLabel.text = StringTableManager.GetString(UIText.WorldBossDungeonDetailInfoWorldScore);
		}

		if (uiTotalScoreLabel != null)
		{
			uiTotalScoreLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), WorldBossRaidManager.instance.worldBossRaidInfo.totalScore);
		}

		// 달성률 갱신
		for (int i = 0; i < uiPointList.Count; ++i)
		{
			uiPointList[i].gameObject.SetActive(false);

			// skipCount is the highest stamp index to show: the voyage count, reduced by one once
			// today's world boss is done.
			int skipCount = WorldBossRaidManager.instance.worldBossRaidInfo.voyageCount;

			// 모두 취소 되었으면 -1 => 버튼 상태 off
			if (WorldBossRaidManager.instance.isDoneWorldBossToday() == true)
			{
				skipCount = skipCount - 1;
			}		

			// Stamps up to skipCount are shown On. For example, voyageCount 3 with today not done
			// shows indices 0 to 3 and turns index 3 Off as the current voyage. With today done,
			// indices 0 to 2 are shown, all On.
			if (skipCount >= i)
			{
				uiPointList[i].gameObject.SetActive(true);
				uiPointList[i].state = ButtonState.On;

				if (skipCount == i && WorldBossRaidManager.instance.isDoneWorldBossToday() == false)
				{
					uiPointList[i].state = ButtonState.Off;
				}
			}
		}

		// Event
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick += OnPressedCloseButton;
		}

		// 인풋 추가
		InputController.instance.PushPopup(OnPressedCloseButton, false);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Event
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnPressedCloseButton;
		}

		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnPressedCloseButton);
		}

		return base.CloseWindow();
	}
	#endregion // UI

	#region Event
	private void OnPressedCloseButton(GameObject go)
	{
		CloseWindow();
	}
	#endregion // Event

	// 주간 스탬프 보상은 이곳에서 체크해서 팝업 팜
	public void OpenWeeklyStampReward()
	{
		// 진수 조건 : 5회 이상부터 보상 팜
		// 진수 수령 조건 : 종료 조건
		if (WorldBossRaidManager.instance.worldBossRaidInfo.voyageCount < 5 || WorldBossRaidManager.instance.isDoneWorldBossToday() == false)
		{
			// Rewards start at five voyages and only once today's world boss is done; any other
			// case returns with no popup.
			return ; 
		}

		DateTime curTime = UtilFunc.GetUtcNow();
		// The game-start based UTC time is preferred; MinValue means it is unavailable, and the
		// device UTC time is kept.
		DateTime realUtcTime = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();

		if(realUtcTime != DateTime.MinValue)
		{
			curTime = realUtcTime;
		}
		
		TimeSpan timeSpan = curTime.Subtract(WorldBossRaidManager.instance.worldBossRaidInfo.startDate.Date);
		int timeDay = timeSpan.Days;
		// Cycle and day are packed as cycleNo * 100 + days, so cycle 3 on day 2 gives 302 and the
		// message shows once per day of each cycle.
		int dayCount = WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo * 100 + timeDay;

		string getSavePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowGetWeeklyStampRewardDirection");
		bool isShowRowingDirection = ES2.Exists(getSavePath) ? (ES2.Load<int>(getSavePath) == dayCount) : false;

		if(!isShowRowingDirection)
		{
			// 팝업 띄우기
			string popupStr = string.Empty;

			if (WorldBossRaidManager.instance.worldBossRaidInfo.voyageCount == 5)
			{
				popupStr = StringTableManager.GetString(UIText.WorldBoss5StampRewardMessage);
			}
			else if (WorldBossRaidManager.instance.worldBossRaidInfo.voyageCount == 6)
			{
				popupStr = StringTableManager.GetString(UIText.WorldBoss6StampRewardMessage);
			}
			else if (WorldBossRaidManager.instance.worldBossRaidInfo.voyageCount == 7)
			{
				popupStr = StringTableManager.GetString(UIText.WorldBoss7StampRewardMessage);
			}

			AlarmManager.instance.AlarmClientMessage(popupStr, null, false);
			// Saving after the popup marks this day as handled, so later calls on the same day
			// skip the message.
			ES2.Save<int>(dayCount, getSavePath);
		}
	}
}
