/*
 * Runs the periodic server requests and resets from Unity's per-frame Update by polling countdowns
 * against GameRule.totalSecond. Each countdown is a pair: the seconds left and the totalSecond
 * value it was measured from. GameRule.IsExpiredUpdateTime decides whether a countdown is due and
 * hands back a time, which the caller stores as the new start. After a send that succeeds, a
 * countdown restarts with its full period; after one that fails, it restarts with 60 seconds as a
 * retry. UTC midnight is tracked separately by subtracting elapsed seconds from a float. The
 * weekly PVP refresh compares a fixed DateTime with the current UTC time.
 */
using UnityEngine;
using System;

public class GameScheduler : MonoBehaviour {
	const int GameEventUpdateTime = 1800;	// 30분마다
	const int LivePacketTime = 60;			// 1분마다
	const int TimeEventDefaultTime = 600;	// 10분마다
	public const int retryTime = 60;
	const int TimeEventCheckDay = 2;
	
	double timeToMidNightElapsedTime;
	int _leftTimeToUpdateDailyData = 0;
	public int leftTimeToUpdateDailyData
	{
		get { return _leftTimeToUpdateDailyData; }
		// Assigning a value also restarts its countdown from the current totalSecond, so the time
		// counts from the moment of assignment.
		set { _leftTimeToUpdateDailyData = value; timeToMidNightElapsedTime = GameRule.totalSecond; }
	}

	double eventUpdateElapsedTime;
	int leftEventUpdateElapsedTime;
	
	double livePacketElapsedTime;

	double timeEventElapsedTime;
	int _leftTimeEvent = 0;
	public int leftTimeEvent
	{
		get { return _leftTimeEvent; }
		set { _leftTimeEvent = value; timeEventElapsedTime = GameRule.totalSecond; }
	}

	/// <summary>
	/// Starts at -1 until a caller sets it.
	/// </summary>
	int _leftTimeToMidnightInULT = -1;
	public int leftTimeToMidnightInULT
	{
		get { return _leftTimeToMidnightInULT; }
		// Like the other setters, this restarts the countdown from now.
		set { _leftTimeToMidnightInULT = value; timeToMidnightElapsedTimeInULT = GameRule.totalSecond; }
	}
	double timeToMidnightElapsedTimeInULT;

	double LeftTimeEventCheckDay;

	DateTime utcNextMidnight;
	float _leftTimeToUTCMidnight;
	public float leftTimeToUTCMidnight
	{
		get { return _leftTimeToUTCMidnight; }
	}
	double pastCalcUTCMidnight;
	
	DateTime _refreshPVPTime;
	public DateTime refreshPVPTime{
		get { return _refreshPVPTime; }
	}
	
	private static GameScheduler _instance;
	public static GameScheduler instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		// The last GameScheduler to wake becomes the shared instance.
		_instance = this;

		Clear();
	}

	public void Clear()
	{
	}

	public void StartSchduling()
	{
		double currentTotalSeconds = GameRule.totalSecond;

		// Every countdown start is set to the same moment, so the periods run from this call.
		timeToMidNightElapsedTime = currentTotalSeconds;
		eventUpdateElapsedTime = currentTotalSeconds;
		livePacketElapsedTime = currentTotalSeconds;
		timeEventElapsedTime = currentTotalSeconds;

		LeftTimeEventCheckDay = currentTotalSeconds;
		
		leftEventUpdateElapsedTime = GameEventUpdateTime;
		// The event-reward countdown starts from LivePacketTime, not TimeEventDefaultTime, and
		// goes through the setter so that it is measured from now.
		leftTimeEvent = LivePacketTime;

		CalcNextRefreshPVPTime();
	}
	
	private void CalcNextRefreshPVPTime()
	{
		const int weekEventRefreshTime = 1;	// 1시
		
		int kRefreshPVPTime = weekEventRefreshTime;

		DateTime utcCurTime = UtilFunc.GetUtcNow();
		// The weekday and hour checks below use this value.
		DateTime plCurTime = utcCurTime.ToUniversalTime();

		// On a Monday the refresh is 01:00 that day, or 01:00 next Monday if the hour is already 1
		// or later. For example, Monday 00:30 gives today at 01:00, and Monday 05:00 gives next
		// Monday at 01:00.
		if (plCurTime.DayOfWeek == DayOfWeek.Monday) {
			_refreshPVPTime = new DateTime(plCurTime.Year, plCurTime.Month, plCurTime.Day, kRefreshPVPTime, 0, 0);
			if (plCurTime.Hour >= kRefreshPVPTime) {
				_refreshPVPTime = _refreshPVPTime.AddDays(7f);
			}
		} else {
			// On other days the refresh is 01:00 today plus the day count that
			// UtilFunc.FindDayOfWeek returns.
			int remainDay = UtilFunc.FindDayOfWeek(plCurTime, DayOfWeek.Monday);	/// 다음 월요일 까지 남은일수
			_refreshPVPTime = new DateTime(plCurTime.Year, plCurTime.Month, plCurTime.Day, kRefreshPVPTime, 0, 0);
			_refreshPVPTime=  _refreshPVPTime.AddDays(remainDay);
		}
		
		
		// The DateTime built above has Kind Unspecified, so ToLocalTime treats it as UTC and
		// converts it to local time. Later checks convert it back with ToUniversalTime.
		_refreshPVPTime = _refreshPVPTime.ToLocalTime();
		
		
		// This guard makes sure the stored refresh always lies after the current UTC time.
		if (_refreshPVPTime.ToUniversalTime().Ticks <= utcCurTime.Ticks)
		{
			_refreshPVPTime = _refreshPVPTime.AddDays(7f);
		}
	}

	// 자정되면, dailyData를 갱신하기 위한것임.
	public void SetLeftTimeToUTCMidnight(DateTime utcTime)
	{
		// Builds midnight at the start of the given day, then moves it one day on. For example,
		// 22:15:00 leaves 6300 seconds.
		utcNextMidnight = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day);
		utcNextMidnight = utcNextMidnight.AddDays(1);

		TimeSpan leftTime = utcNextMidnight - utcTime;
		_leftTimeToUTCMidnight = Convert.ToSingle(leftTime.TotalSeconds);
		
		// UpdateUTCMidnight subtracts the time elapsed since this mark.
		pastCalcUTCMidnight = GameRule.totalSecond;
	}

	void Update()
	{
		// Nothing is scheduled on the intro scene.
		if (GameApp.instance.gameSceneType == GameSceneType.Intro) 
			return;

		double currentTotalSeconds = GameRule.totalSecond;

		UpdateDailyData(currentTotalSeconds);
		UpdateOnTimeEvent(currentTotalSeconds);
		UpdateLivePacket(currentTotalSeconds);
		UpdateTimeEvent(currentTotalSeconds);
		UpdateEventDay(currentTotalSeconds);

		UpdateUTCMidnight( currentTotalSeconds );

		UpdateOnRefreshPVP();

		// The coin event is checked only while in the lobby.
		if ( GameApp.instance.gameSceneType == GameSceneType.Lobby ) {
			UpdateEventCoin();
		}
	}

	/// <summary>
	/// Update does not call this method; a caller passes in the current totalSecond.
	/// </summary>
	public void UpdateCoocooGiftData(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (!GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, _leftTimeToMidnightInULT, timeToMidnightElapsedTimeInULT, out elapsedTime))
			return;

		// When no gift is available, nothing is sent and the next check is a full day away.
		if ( LordUserManager.instance.lordUser.IsCoocooGiftAvailable() ) {
			if (NetworkManager.instance.SendRequestMonthlyDelivery()) {
				timeToMidnightElapsedTimeInULT = elapsedTime;
				_leftTimeToMidnightInULT = 86400; ;
			} else {
				timeToMidnightElapsedTimeInULT = elapsedTime;
				_leftTimeToMidnightInULT = 60;
			}
		} else {
			timeToMidnightElapsedTimeInULT = elapsedTime;
			_leftTimeToMidnightInULT = 86400; ;
		}
	}
	
	void UpdateDailyData(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		// Expiry is tested before the scene check, so a countdown that runs out outside the lobby
		// stays expired and fires on the first lobby frame.
		if (!GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, _leftTimeToUpdateDailyData, timeToMidNightElapsedTime, out elapsedTime))
			return;

		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

		// Online event data is sent only when the daily update was sent.
		if (NetworkManager.instance.SendDailyDataUpdate()) {
			NetworkManager.instance.SendOnlineEventData();
			
			timeToMidNightElapsedTime = elapsedTime;

			_leftTimeToUpdateDailyData = 86400;
		} else {
			timeToMidNightElapsedTime = elapsedTime;
			_leftTimeToUpdateDailyData = 60;
		}
	}
	
	void UpdateOnTimeEvent(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (!GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, leftEventUpdateElapsedTime, eventUpdateElapsedTime, out elapsedTime))
			return;

		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

		// Both requests must succeed. With &&, the event-coin request is not sent when the first
		// one fails.
		if (NetworkManager.instance.SendGetOnTimeEventTable() && NetworkManager.instance.SendGetEventCoinEvent() ) {
			eventUpdateElapsedTime = elapsedTime;
			leftEventUpdateElapsedTime = GameEventUpdateTime;
		} else {
			eventUpdateElapsedTime = elapsedTime;
			leftEventUpdateElapsedTime = 60;
		}
	}
	
	void UpdateLivePacket(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (!GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, LivePacketTime, livePacketElapsedTime, out elapsedTime))
		{
			return;
		}

		// The live ping runs in every scene except intro on a fixed 60 seconds, and the result of
		// the send is ignored.
		livePacketElapsedTime = elapsedTime;
		NetworkManager.instance.SendLive();
	}
	
	void UpdateTimeEvent(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (!GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, _leftTimeEvent, timeEventElapsedTime, out elapsedTime))
			return;

		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

		if (NetworkManager.instance.SendGetEventReward()) {
			timeEventElapsedTime = elapsedTime;
			_leftTimeEvent = TimeEventDefaultTime;
		} else {
			timeEventElapsedTime = elapsedTime;
			_leftTimeEvent = 60;
		}
	}
	
	
	void UpdateEventDay(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (!GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, TimeEventCheckDay, LeftTimeEventCheckDay, out elapsedTime))
			return;

		LeftTimeEventCheckDay = elapsedTime;
		// TimeEventCheckDay is passed where the other methods pass seconds left.
		EventManager.instance.BuildNextEventTime();
	}
	
	void UpdateEventCoin()
	{
		
		var eventData = EventManager.instance.GetCoinEventInfo( CoinEventUseType.CoinEventUseShopAndEquipGrade );
		// The main event is switched when none is running or when the user's eventCoinCode differs
		// from this event. If the event exists but is not running, nothing changes.
		if ( eventData != null && eventData.IsRunningEvent() ) {
			if ( EventManager.instance.isRunningEvent == false ) {
				EventManager.instance.ChangeMainEventInfo(eventData);
			}
			else if ( LordUserManager.instance.lordUser.eventCoinCode != eventData.eventCode ) {
				EventManager.instance.ChangeMainEventInfo(eventData);
			}
		}
		else if ( eventData == null && EventManager.instance.isRunningEvent )
		{
			// The main event is cleared only when no coin event data exists at all.
			EventManager.instance.ChangeMainEventInfo( null );
		}
	}
	
	// 데일리 스케쥴과는 별개임.
	void UpdateUTCMidnight(double currentTotalSeconds)
	{
		// Elapsed time is taken from the last frame's mark, so the float counts down by real
		// seconds.
		float elapsedTime = Convert.ToSingle(currentTotalSeconds - pastCalcUTCMidnight);
		_leftTimeToUTCMidnight = _leftTimeToUTCMidnight - elapsedTime;
		pastCalcUTCMidnight = currentTotalSeconds;

		if (_leftTimeToUTCMidnight > 0)
			return;
		

		// 주간 RAID 보상 세팅
		if (GuildSystemManager.instance != null)
			GuildSystemManager.instance.IsUpdateRewardButton = true;

		// Passing the old next-midnight, which is exactly midnight, gives the next countdown
		// exactly 86400 seconds; the overshoot from a late frame is dropped.
		SetLeftTimeToUTCMidnight(utcNextMidnight);
		EventManager.instance.ResetDaliyData();
		DungeonManager.instance.ResetDaliyData(LimitCountPeriodType.GuildRaid);
		LimitCountManager.instance.ResetDaliyData(LimitCountPeriodType.GuildRaid);
	}

	void UpdateOnRefreshPVP()
	{
		if (GameApp.instance.gameSceneType == GameSceneType.Intro)
			return;

		// Both times are compared as UTC ticks, since the refresh time is stored in local time.
		if (_refreshPVPTime.ToUniversalTime().Ticks > UtilFunc.GetUtcNow().Ticks)
			return;
		
		// The next refresh is computed before the resets, so the resets run once per week.
		CalcNextRefreshPVPTime();
		/// 주간 이벤트 리스트 초기화
		LimitCountManager.instance.ResetWeekDataOnRefreshPVP();
		/// 주간 명예 갱신
		EventGenerator.instance.UpdateEquipExtractPopup(LimitCountEvent.UpdateHonorOnWeek, -1L);
	}
	
}
