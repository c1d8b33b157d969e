using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public class WorldBossLobbyRowingGUI : WindowGUI
{
	#region Definition
	/// <summary>
	/// In seconds; the countdown label starts from this value.
	/// </summary>
	private const int rowingLimitTime = 15;		// 노 젖기 게임 최대 시간
	/// <summary>
	/// In seconds, so the start button re-enables one hour after rowingUpdateDate.
	/// </summary>
	private const int rowingChargeTime = 3600;	// 노 젖기 충전 시간
	#endregion // Definition

	#region Property
	[SerializeField]
	private GameObject uiGaugeGroup;		// 팀 게이지 그룹
	[SerializeField]
	private GameObject uiInfoGroup;			// 미니게임 인포 그룹 
	[SerializeField]
	private GameObject uiGamePlayGroup;		// 미니게임 인게임 그룹
	[SerializeField]
	private GameObject uiPopupGroup;		// 팝업 그룹 (미니게임 시작 팝업, 결과 팝업)
	[SerializeField]
	private GameObject uiInputArea;			// 게임 터치 영역 
	[SerializeField]
	private GameObject[] uiRowingImg;		// 게임 터치 이미지
	[SerializeField]
	private UILabel uiTimeCountLabel;		// 미니게임 시간 라벨
	[SerializeField]
	private UISlider uiTimeGauge;			// 팀 게이지
	[SerializeField]
	private SpriteOnOff uiStartBtn;			// 미니게임 시작 버튼
	[SerializeField]
	private UILabel uiChargeTimeLabel;		// 미니게임 충전시간 라벨
	[SerializeField]
	private WorldBossLobbyWaveDirectionControl waveDirectionControl;	// 파도 연출

	// 타이틀 & 설명
	[SerializeField]
	private UILabel uiMinigameTitleLabel;
	[SerializeField]
	private UILabel uiMinigameDescLabel;
	[SerializeField]
	private UILabel uiPopupTitleLabel;
	[SerializeField]
	private UILabel uiPopupDescLabel;

	private bool isRowing = false;			// 노 젓기 여부	
	private int elapsedTimeForBtn = 0;
	private double startTime = -1;			// 노 젓기 시작 시간
	private int leftTime = -1;				// 남은 시간
	private int goalDistance = -1;			// 목적지까지 남은 거리
	private int actionDistance = -1;		// 터치시 증가하는 거리
	private int totalRowingDistance = -1;	// 총 누적 거리
	#endregion // Property

	#region Init
	protected override void Awake()
	{
		uiStartBtn.SetLabel(StringTableManager.GetString(UIText.WorldBossRowingStart));

		uiMinigameTitleLabel.text = StringTableManager.GetStringAtValue(151936);			// 저어라! 모두가 힘 합쳐 배를 돌려라
		uiMinigameDescLabel.text = StringTableManager.GetStringAtValue(151680);				// 거함을 향해 침범해 들어오는 배의 방향을 돌리려면 화면을 터치하여 노를 저어야 합니다.

		uiChargeTimeLabel.text = string.Empty;
	}

	protected override void OnEnable()
	{
		Init();

		UIEventListener.Get(uiStartBtn.gameObject).onClick += OnStartBtnClick;
		UIEventListener.Get(uiInputArea.gameObject).onClick += OnInputAreaClick;		
		EventGenerator.instance.OnUpdateWorldBoss += OnResultRowingEvent;
	}

	protected override void OnDisable()
	{
		if (uiStartBtn != null)
		{
			UIEventListener.Get(uiStartBtn.gameObject).onClick -= OnStartBtnClick;
		}

		if(uiInputArea != null)
		{
			UIEventListener.Get(uiInputArea.gameObject).onClick -= OnInputAreaClick;
		}

		EventGenerator.instance.OnUpdateWorldBoss -= OnResultRowingEvent;
	}

	protected override void OnDestroy()
	{
	}

	protected override void Update()
	{
		// 월드 보스 게이지 게임 중인 경우
		if (isRowing == true)
		{
			// 목표 이동 거리 달성시
			if (totalRowingDistance >= goalDistance)
			{
				EndRowing();
			}
			// 남은 시간이 없을시
			else if (leftTime <= 0)
			{
				EndRowing();
			}
			else
			{
				// Seconds since StartRowing, measured on GameRule.totalSecond.
				double deltaTime = GameRule.totalSecond - startTime;

				// 노 젖기 시작 시간이 이전일 경우 => 현재 시간 변경 등의 이유
				if (deltaTime < 0)
				{
					// A negative delta means the clock moved backwards, so the round ends.
					EndRowing();
				}
				// 노 젖기 시작 시간으로부터 시간이 너무 많이 흘러갔다면 필드에 방치한 것이므로 종료
				else if (deltaTime > rowingLimitTime + 1)
				{
					// More than 16 seconds since start means the screen was left running, so the
					// round ends.
					EndRowing();
				}
				else if (deltaTime > rowingLimitTime - leftTime + 1)
				{
					// Drops one per whole second: at leftTime 15 it ticks once delta passes 1, at
					// 14 once it passes 2.
					leftTime--;
					uiTimeCountLabel.text = leftTime.ToString();
				}
			}
		}
		// 노젖기 버튼이 대기상태일때 => 충전 타이머 체크
		else if(uiStartBtn.state == ButtonState.Off)
		{
			// Falls back to device UTC when the game-start clock is unavailable (MinValue).
			DateTime curTime  = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
			if(curTime == DateTime.MinValue)
			{
				curTime = UtilFunc.GetUtcNow();
			}

			long elapsedTime = curTime.Ticks - WorldBossRaidManager.instance.worldBossRaidInfo.rowingUpdateDate.Ticks;

			// 시작가능 시간 경과시 버튼 On
			if(elapsedTime > (rowingChargeTime * 10000000L))
			{
				uiStartBtn.state = ButtonState.On;
			}
			else if(elapsedTimeForBtn == 0)
			{
				// The first idle frame only seeds the seconds counter and leaves the label
				// unchanged.
				elapsedTimeForBtn = (int)(elapsedTime / 10000000L);
			}
			else if(elapsedTime > elapsedTimeForBtn * 10000000L)
			{
				// Advances one second per label update; e.g. 600 s elapsed shows 3000 s left as
				// "50:00".
				elapsedTimeForBtn += 1;
				int leftMinute = (rowingChargeTime - elapsedTimeForBtn)/60;
				int leftSecond = (rowingChargeTime - elapsedTimeForBtn) % 60;
				uiChargeTimeLabel.text = string.Format("{0:00}:{1:00}", leftMinute, leftSecond);
			}
		}
	}
	#endregion Init

	#region Normal Function
	private void StartRowing()
	{
		// GUI 변경
		uiInfoGroup.SetActive(false);
		uiGamePlayGroup.SetActive(true);

		// 노젓는 소리
		SoundManager.PlaySFX(UISoundType.WorldBossRowingBGM, uiGamePlayGroup.gameObject);

		startTime = GameRule.totalSecond;
		leftTime = rowingLimitTime;
		isRowing = true;

		if(waveDirectionControl != null)
		{
			waveDirectionControl.SetWaveObjsDuration(2f);
		}
	}

	private void EndRowing()
	{
		isRowing = false;
		elapsedTimeForBtn = 0;

		if(waveDirectionControl != null)
		{
			waveDirectionControl.SetWaveObjsDuration(5f);
		}

		// Success needs the goal distance; a timeout or clock problem counts as failure.
		bool isSuccess = (totalRowingDistance >= goalDistance) ? true : false;

		// 월드 보스 시작 연출
		if(isSuccess)
		{
			StartCoroutine(SuccessPopup());
		}
		else
		{
			StartCoroutine(FailPopup());
		}
	}
	#endregion
	
	#region Coroutine Function
	/// <summary>
	/// Shows the intrusion popup for 3 seconds and restricts lobby buttons before rowing starts.
	/// </summary>
	private IEnumerator StartPopup()
	{
		SoundManager.StopBGM();
		uiPopupGroup.SetActive(true);

		uiInputArea.SetActive(true);
		WorldBossLobbyGUI lobbyGUI = GUIManager.instance.GetWindow<WorldBossLobbyGUI>(WindowType.WorldBossLobby);

		if(lobbyGUI != null)
		{
			lobbyGUI.SetButtonEventsWhileRowing(true);
		}

		SoundManager.PlaySFX(UISoundType.WorldBossShipHustle, uiPopupGroup.gameObject);
		uiPopupTitleLabel.color = uiPopupDescLabel.color = Color.white;
		uiPopupTitleLabel.text = StringTableManager.GetStringAtValue(151906);		// 침입!
		uiPopupDescLabel.text = StringTableManager.GetStringAtValue(151907);		// 몬스터의 침입을 막아라!

		yield return new WaitForSeconds(3);

		uiPopupGroup.SetActive(false);

		// 월드보스 시작 연출 끝나면 노 젓기 시작
		StartRowing();
	}

	private IEnumerator SuccessPopup()
	{
		uiPopupGroup.SetActive(true);

		SoundManager.PlaySFX(UISoundType.WorldBossShipHustle, uiPopupGroup.gameObject);
		uiPopupTitleLabel.color = uiPopupDescLabel.color = new Color32(0x58, 0xFF, 0xB2, 0xFF);
		uiPopupTitleLabel.text = StringTableManager.GetStringAtValue(151910);		// 성공!
		uiPopupDescLabel.text = StringTableManager.GetStringAtValue(151911);		// 배가 회피 궤적에 들었습니다!

		yield return new WaitForSeconds(3);

		uiPopupGroup.SetActive(false);

		// 미니게임 종료후 바로 넘어가기에 상단에 있으면 코루틴 관련 에러
		AfterEndRowing(true);
	}

	private IEnumerator FailPopup()
	{
		uiPopupGroup.SetActive(true);

		SoundManager.PlaySFX(UISoundType.WorldBossShipHustle, uiPopupGroup.gameObject);
		uiPopupTitleLabel.color = uiPopupDescLabel.color = new Color32(0xF9, 0x57, 0x5F, 0xFF);
		uiPopupTitleLabel.text = StringTableManager.GetStringAtValue(151908);		// 실패!
		uiPopupDescLabel.text = StringTableManager.GetStringAtValue(151909);		// 배가 사각지대로 향합니다.

		yield return new WaitForSeconds(3);

		uiPopupGroup.SetActive(false);

		// 미니게임 종료후 바로 넘어가기에 상단에 있으면 코루틴 관련 에러
		AfterEndRowing(false);
	}
	#endregion
	
	#region Event
	private void OnStartBtnClick(GameObject go)
	{
		if(uiStartBtn.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		StartCoroutine(StartPopup());
	}

	private void OnInputAreaClick(GameObject go)
	{
		if (isRowing == false)
		{
			return ;
		}

		// 클릭 소리
		SoundManager.PlayTouchSound(UITouchSoundType.WorldBossShipTouch);

		// 클릭 이미지
		if (uiRowingImg != null)
		{
			// The two touch images alternate based on the parity of the accumulated distance.
			bool isFirst = (totalRowingDistance % 2 == 0) ? true : false;

			uiRowingImg[0].SetActive(isFirst);
			uiRowingImg[1].SetActive(!isFirst);
		}

		totalRowingDistance += actionDistance;

		// Each tap sets the gauge to accumulated distance over goalDistance.
		uiTimeGauge.value = (float)totalRowingDistance/(float)goalDistance;
	}
	#endregion

	#region Network
	private void AfterEndRowing(bool bIsSuccess)
	{
		uiInputArea.SetActive(false);
		WorldBossLobbyGUI lobbyGUI = GUIManager.instance.GetWindow<WorldBossLobbyGUI>(WindowType.WorldBossLobby);

		if(lobbyGUI != null)
		{
			lobbyGUI.SetButtonEventsWhileRowing(false);
		}

		// 결과 전송
		NetworkManager.instance.SendWorldBossResultRowing(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo, bIsSuccess, totalRowingDistance);
	}
	#endregion

	#region Event -> Network
	private void OnResultRowingEvent(WorldBossEvent worldBossEvent)
	{
		if(worldBossEvent != WorldBossEvent.WorldBossResultRowing)
		{
			return;
		}

		// A server rowing result resets the screen for the next round.
		Init();
	}


	private void Init()
	{
		DateTime today  = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
		if(today == DateTime.MinValue)
		{
			today = UtilFunc.GetUtcNow();
		}

		TimeSpan timeSpan = today.Subtract(WorldBossRaidManager.instance.worldBossRaidInfo.startDate);
		int timeDay = timeSpan.Days;
		// One key per day of a cycle: cycle 3, day 2 gives 302.
		int dayCount = WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo * 100 + timeDay;

		string getSavePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "isShowRowingDirection");
		bool isShowRowingDirection = ES2.Exists(getSavePath) ? (ES2.Load<int>(getSavePath) == dayCount) : false;

		if(!isShowRowingDirection)
		{
			// NPC대사 - 월드 보스 노 젓기
			WorldBossRaidManager.instance.OpenWorldBossNPCDialog(102913, null);
			// Saved after opening so the rowing dialog shows once per day.
			ES2.Save<int>(dayCount, getSavePath);
		}

		uiGaugeGroup.SetActive(true);
		uiInfoGroup.SetActive(true);
		uiGamePlayGroup.SetActive(false);
		uiInputArea.SetActive(false);
		uiPopupGroup.SetActive(false);

		uiRowingImg[0].SetActive(true);
		uiRowingImg[1].SetActive(false);

		uiTimeCountLabel.text = rowingLimitTime.ToString();
		elapsedTimeForBtn = 0;

		// The wreck table is indexed by voyage count; with no entry, distances, button and waves
		// are left as they were.
		WorldBossWreckTable table = WorldBossWreckTableManager.GetDataAtIndex(WorldBossRaidManager.instance.worldBossRaidInfo.voyageCount);

		if (table == null)
		{
			return ; 
		}

		goalDistance = table.goalDistance;
		actionDistance = table.actionDistance;

		totalRowingDistance = WorldBossRaidManager.instance.worldBossRaidInfo.rowingDistance;

		if(totalRowingDistance > 0)
		{
			// Stored distance carries over only when it was last updated on the same UTC date.
			if(today.Date != WorldBossRaidManager.instance.worldBossRaidInfo.rowingUpdateDate.Date)
			{
				totalRowingDistance = 0;
			}
		}

		// Initial gauge is distance over goal; e.g. 30 of 120 gives 0.25.
		uiTimeGauge.value = (float)totalRowingDistance/(float)goalDistance;

		long elapsedTime = today.Ticks - WorldBossRaidManager.instance.worldBossRaidInfo.rowingUpdateDate.Ticks;
		// 시작 가능시간 체크
		if(elapsedTime > (rowingChargeTime * 10000000L))
		{
			uiStartBtn.state = ButtonState.On;
		}
		else
		{
			uiStartBtn.state = ButtonState.Off;
		}

		if(waveDirectionControl != null)
		{
			waveDirectionControl.gameObject.SetActive(true);
			waveDirectionControl.SetWaveObjTransformAutomatically();
			waveDirectionControl.SetWaveObjsDuration(5f);
		}
	}
	#endregion
}
