/*
 * Keeps the client's event state in one eagerly created singleton: timed game events tied to
 * regions or dungeons, coin events with their reward and equip-cost tables, payment events and
 * buff events. Each list is filled through its Add or Update methods and read by linear scans that
 * return the first match. The coin and buff lists can be saved to ES2 storage as JSON strings and
 * restored from it. Game events and the payment countdown use server time, coin and shop windows
 * use UtilFunc.GetUtcNow, and buff events use device time. The display strings for the current
 * coin event are set by SetCurrentEventCoin or ChangeMainEventInfo and reset by Clear or
 * EventCoinClear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventManager
{
	private static readonly EventManager _instance = new EventManager();

	private List<GameEventInfo> _eventList = new List<GameEventInfo>();

	private List<EventCoinEventInfo> _coinEventList = new List<EventCoinEventInfo>();
	private List<EventCoinRewardInfo> _coinEventRewardList = new List<EventCoinRewardInfo>();
	private List<EventCoinEquipSuccessInfo> _coinEventEquipSuccessList = new List<EventCoinEquipSuccessInfo>();

	private List<PaymentEvent> _paymentEventList = new List<PaymentEvent>();

	/// <summary>
	/// Holds a day of month. BuildNextEventTime compares it with the current UTC day. In this class
	/// it changes only through the updateEventDay setter or when Clear resets it to 0.
	/// </summary>
	private int _updateEventDay = 0;
	private int _midnightOffsetMinute = 0;

	private List<BuffEvent> _buffEvent = new List<BuffEvent>();

	public string coinEventSprite = null; 
	public string coinEventName = null;
	public string coinEventTooltip = null;
	public string eventTitle = null;
	public bool isRunningEvent = false;

	/// <summary>
	/// Cache behind eventCoinEventTableIdx. It starts at -1 and Clear resets it to -1. The property
	/// reloads from storage whenever Global.IsInvalidValue reports this cache invalid.
	/// </summary>
	public int _eventCoinEventTableIdx = -1;
	private int _buffEventTableIdx = -1;

	public List<GameEventInfo> eventList { get {return _eventList;} }
	public List<EventCoinEventInfo> coinEventList { get {return _coinEventList;} }
	public List<EventCoinRewardInfo> coinEventRewardList { get {return _coinEventRewardList;} }
	public List<EventCoinEquipSuccessInfo> coinEventEquipSuccessList { get { return _coinEventEquipSuccessList; } }
	public List<PaymentEvent> paymentEventList { get {return _paymentEventList;} }
	public List<BuffEvent> buffEvent { get { return _buffEvent; } }

	public int updateEventDay { get { return _updateEventDay; } set { _updateEventDay = value; } }
	public int midnightOffsetMinute { get { return _midnightOffsetMinute; } set { _midnightOffsetMinute = value; } }

	/// <summary>
	/// Lazily loaded, write-through value stored under the CoinEventVersion key. A read touches
	/// storage only while the cache is invalid, and falls back to -1 when nothing is saved. Every
	/// assignment is saved immediately.
	/// </summary>
	public int eventCoinEventTableIdx
	{
	get
		{
		string key = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "CoinEventVersion");
		if (Global.IsInvalidValue(_eventCoinEventTableIdx))
			{
			int value = ES2.Exists(key) ? ES2.Load<int>(key) : -1;
			_eventCoinEventTableIdx = value;
			}
		return _eventCoinEventTableIdx;
		}
	set
		{
		_eventCoinEventTableIdx = value;
		string key = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "CoinEventVersion");
		ES2.Save (_eventCoinEventTableIdx, key);
		}
	}

	/// <summary>
	/// Same lazy-load and write-through pattern as eventCoinEventTableIdx, using the
	/// BuffEventVersion key under the buff-event save type.
	/// </summary>
	public int buffEventTableIdx
    {
		get
		{
			string key = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOBuffEvent, "BuffEventVersion");
			if (Global.IsInvalidValue(_buffEventTableIdx))
			{
				int value = ES2.Exists(key) ? ES2.Load<int>(key) : -1;
				_buffEventTableIdx = value;
			}
			return _buffEventTableIdx;
		}
		set
		{
			_buffEventTableIdx = value;
			string key = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOBuffEvent, "BuffEventVersion");
			ES2.Save(_buffEventTableIdx, key);
		}
    }
	                                                                                         
	/// <summary>
	/// The private constructor and the static readonly field make _instance the only EventManager.
	/// It is created when the class is first used.
	/// </summary>
	private EventManager(){}


	public static EventManager instance {get{return _instance;}}

	/// <summary>
	/// Resets every list, counter and display field to its initial value. _buffEventTableIdx keeps
	/// its cached value. The text fields go back to null here, while EventCoinClear sets them to
	/// empty strings.
	/// </summary>
	public void Clear()
	{
		_eventList.Clear();
		_coinEventList.Clear();
		_coinEventRewardList.Clear();
		_coinEventEquipSuccessList.Clear();
		_paymentEventList.Clear();
		_buffEvent.Clear();
		_updateEventDay = 0;
		_midnightOffsetMinute = 0;
		_eventCoinEventTableIdx = -1;
		coinEventSprite = null;
		coinEventName = null;
		coinEventTooltip = null;
		eventTitle = null;
		isRunningEvent = false;
	}

	public void ClearOnTimeEvent()
	{
		_eventList.Clear();
	}

	public void EventCoinClear()
	{
		_coinEventList.Clear();
		_coinEventRewardList.Clear();
		_coinEventEquipSuccessList.Clear();

		isRunningEvent = false;
		eventTitle = string.Empty;
		coinEventName = string.Empty;
		coinEventSprite = string.Empty;
		coinEventTooltip = string.Empty;

	}

	public void AddEvent(GameEventInfo eventInfo)
	{
		_eventList.Add(eventInfo);
	}

	/// <summary>
	/// Removes only the first event whose regionID matches. The loop returns right after RemoveAt,
	/// so the enumerator never advances over the changed list. An invalid id removes nothing.
	/// </summary>
	public void RemoveEventFromRegionID(int regionID)
	{
		if (Global.IsInvalidValue(regionID))
			return;

		int index = 0;
		foreach (GameEventInfo eventInfo in _eventList)
		{
			if (eventInfo.regionID == regionID)
			{
				_eventList.RemoveAt(index);
				return;
			}
			index++;
		}
	}

	/// <summary>
	/// Removes only the first event with this dungeonID and returns at once, just like the region
	/// version.
	/// </summary>
	public void RemoveEventFromDungeonID(int dungeonID)
	{
		if (Global.IsInvalidValue(dungeonID))
			return;

		int index = 0;
		foreach (var eventInfo in _eventList)
		{
			if (eventInfo.dungeonID == dungeonID)
			{
				_eventList.RemoveAt(index);
				return;
			}
			index++;
		}
	}

	/// <summary>
	/// Returns the first event whose eventCode equals eventID, or null. Unlike the region and
	/// dungeon lookups, it does no validity check on the id.
	/// </summary>
	public GameEventInfo GetEventInfo(int eventID)
	{
		foreach (GameEventInfo eventInfo in _eventList)
		{
			if (eventInfo.eventCode == eventID)
				return eventInfo;
		}
		return null;
	}

	public GameEventInfo GetEventInfoFromRegionID(int regionID)
	{

		if (Global.IsInvalidValue(regionID))
			return null;

		foreach (GameEventInfo eventInfo in _eventList)
		{
			if (eventInfo.regionID == regionID)
				return eventInfo;
		}
		return null;
	}

	public GameEventInfo GetEventInfoFromDungeonID(int dungeonID)
	{

		if (Global.IsInvalidValue(dungeonID))
			return null;

		foreach (GameEventInfo eventInfo in _eventList)
		{
			if (eventInfo.dungeonID == dungeonID)
				return eventInfo;
		}
		return null;
	}



	/// <summary>
	/// The guard compares only the day of month, so a stored 5 skips the rebuild on the 5th of any
	/// month. Otherwise it calls BuildNextEventTime on every event in the list.
	/// </summary>
	public void BuildNextEventTime()
	{
		//오늘 갱신했으면 업데이트 내지않는다.
		if (_updateEventDay == UtilFunc.GetUtcNow().Day)
			return;

		foreach (GameEventInfo eventInfo in _eventList)
		{
			eventInfo.BuildNextEventTime();
		}
	}

	/// <summary>
	/// Picks the event to show for regionID and reports its day classification through
	/// timeLineType, which stays Past when null is returned. An event currently operating in the
	/// region wins at once. Otherwise, among events that have not ended, it keeps the one with the
	/// earliest nextStartTime whose start day is not before today. Example: now is day 100 and
	/// candidates start on day 102, then day 100. The first gives Future, and the second replaces
	/// it as Today.
	/// </summary>
	public GameEventInfo GetNearEvent(int regionID, out EventTimeLineType timeLineType)
	{
		DateTime originalTime = GetEventUtcNow();
		GameEventInfo nextEvent = null;
		timeLineType = EventTimeLineType.Past;

		for (int i=0; i<_eventList.Count; ++i)
		{
			GameEventInfo eventInfo = _eventList[i];
			if (eventInfo.regionID != regionID)
				continue;

			//이벤트 지역은 이벤트지역 우선 순위를 따른다.
			if (eventInfo.IsValidEventRegion(regionID))
			{
				// An operating event ends the scan at once, even if an earlier event in the list
				// was already chosen as the next one.
				timeLineType = EventTimeLineType.Operating;
				return eventInfo;
			}

			// An event whose nextEndTime is already behind now is never a candidate, even when its
			// start day would classify as Today.
			if (eventInfo.nextEndTime.Ticks < originalTime.Ticks)
				continue;

			if (nextEvent == null)
			{
				EventTimeLineType type = GetTimeLine(originalTime, eventInfo.nextStartTime);
				if (type == EventTimeLineType.Past)
					continue;
				timeLineType = type;
				nextEvent = eventInfo;
			}
			else
			{
				// A later candidate replaces the current one only when it starts earlier.
				// GetTimeLine is then measured against now.
				if (eventInfo.nextStartTime.Ticks < nextEvent.nextStartTime.Ticks)
				{
					EventTimeLineType type = GetTimeLine(originalTime, eventInfo.nextStartTime);
					if (type == EventTimeLineType.Past)
						continue;
					timeLineType = type;
					nextEvent = eventInfo;
				}
			}
		}
		return nextEvent;
	}

	/// <summary>
	/// Classifies targetTime by calendar day relative to originalTime, ignoring the time of day. A
	/// target day before originalTime's day returns Past, and only an equal or later day yields
	/// Today, Tommorow or Future.
	/// </summary>
	private EventTimeLineType GetTimeLine(DateTime originalTime, DateTime targetTime)
	{
		if (originalTime.Year == targetTime.Year)
		{
			if (originalTime.DayOfYear > targetTime.DayOfYear)
				return EventTimeLineType.Past;
			else if (originalTime.DayOfYear == targetTime.DayOfYear)
				return EventTimeLineType.Today;
			else if (originalTime.DayOfYear+1 == targetTime.DayOfYear)
				return EventTimeLineType.Tommorow;
			else
				return EventTimeLineType.Future;
		}
		else //1년 넘어감...
		{
			// Across one year boundary, only the next calendar day counts as Tommorow. From Dec
			// 31, AddDays(1) has DayOfYear 1, which matches a Jan 1 target. Any other day of the
			// next year is Future.
			if (originalTime.Year+1 == targetTime.Year)
			{
				if (originalTime.AddDays(1).DayOfYear == targetTime.DayOfYear)
					return EventTimeLineType.Tommorow;
				else
					return EventTimeLineType.Future;
			}
			else //2년 이상이면 유효하지 않은 날짜..
			{
				return EventTimeLineType.Future;
			}
		}
	}

	/// <summary>
	/// Returns the first event that reports regionID as a valid event region, with that event in
	/// eventInfo. When none does, it returns false with eventInfo null.
	/// </summary>
	public bool IsValidEventRegion(int regionID, out GameEventInfo eventInfo)
	{
		foreach (GameEventInfo info in _eventList)
		{
			if (info.IsValidEventRegion(regionID))
			{
				eventInfo = info;
				return true;
			}
		}
		eventInfo = null;
		return false;
	}

	/// <summary>
	/// Considers only running events whose region data exists and whose type is Normal. Without
	/// needClear, the first such event gives true. With needClear, that same first event decides
	/// alone: true if its region's main mission is cleared or it equals DungeonManager's
	/// lastRegionId, otherwise false, and no later event is checked.
	/// </summary>
	public bool IsHaveAnyEventRegion(bool needClear = false)
	{
		RegionData data = null;
		foreach (GameEventInfo info in _eventList)
		{
			data = RegionDataManager.GetData(info.regionID);
			if (data == null) {
				continue;
			}

			if(data.regionType != (int)RegionType.Normal) {
				continue;
			}

			if (!info.IsRunningEvent())
				continue;
			if (needClear == false)
				return true;
			else
			{
				int regionID = info.regionID;
				if (DungeonManager.instance.IsClearRegion(regionID, DungeonMissionType.Main) || DungeonManager.instance.lastRegionId == regionID)
					return true;
				else
					return false;
			}
		}
		return false;

	}

	/// <summary>
	/// The server-side clock that GetNearEvent measures event times against.
	/// </summary>
	public DateTime GetEventUtcNow()
	{
		return UtilFunc.getServetDatime();
	}

	/// <summary>
	/// The first positive rate in this order decides: lordExpRate, expRate, goldRate, heroGene,
	/// manastoneChanceRate, costStaminaRate. For example, goldRate 0.5 with costStaminaRate 0.2
	/// gives Gold.
	/// </summary>
	public RewardType GetEventRewardType(GameEventInfo gameEventInfo)
	{
		if (gameEventInfo == null)
			return RewardType.None;

		if (gameEventInfo.lordExpRate > 0f)
			return RewardType.LordEXP;

		if (gameEventInfo.expRate > 0f)
			return RewardType.HeroEXP;

		if (gameEventInfo.goldRate > 0f)
			return RewardType.Gold;
				
		if (gameEventInfo.heroGene > 0f)
			return RewardType.Gene;

		if (gameEventInfo.manastoneChanceRate > 0f)
			return RewardType.ManaStone;

		if (gameEventInfo.costStaminaRate > 0f)
			return RewardType.Stamina;

		return RewardType.None;
	}

	/// <summary>
	/// Runs the same six checks in the same order as GetEventRewardType, but collects every
	/// positive one. A null event gives an empty list, never null.
	/// </summary>
	public List<RewardType> GetEventRewardTypeList(GameEventInfo gameEventInfo)
	{
		List<RewardType> typeList = new List<RewardType>();
		
		if (gameEventInfo == null)
			return typeList;
		
		if (gameEventInfo.lordExpRate > 0f)
			typeList.Add(RewardType.LordEXP);

		if (gameEventInfo.expRate > 0f)
			typeList.Add(RewardType.HeroEXP);

		if (gameEventInfo.goldRate > 0f)
			typeList.Add(RewardType.Gold);
		
		if (gameEventInfo.heroGene > 0f)
			typeList.Add(RewardType.Gene);
		
		if (gameEventInfo.manastoneChanceRate > 0f)
			typeList.Add(RewardType.ManaStone);
		
		if (gameEventInfo.costStaminaRate > 0f)
			typeList.Add(RewardType.Stamina);
		
		return typeList;
	}

	/// <summary>
	/// Counts the same six positive fields, so the result always equals the Count of
	/// GetEventRewardTypeList for the same argument.
	/// </summary>
	public int GetEventCount(GameEventInfo gameEventInfo) {

		int count = 0;

		if (gameEventInfo == null)
			return 0;

		if (gameEventInfo.lordExpRate > 0f)
			count++;

		if (gameEventInfo.expRate > 0f)
			count++;

		if (gameEventInfo.goldRate > 0f)
			count++;

		if (gameEventInfo.heroGene > 0f)
			count++;

		if (gameEventInfo.manastoneChanceRate > 0f)
			count++;

		if (gameEventInfo.costStaminaRate > 0f)
			count++;

		return count;
	}

	public void	AddEventInfo(EventCoinEventInfo coinEventInfo)
	{
		_coinEventList.Add (coinEventInfo);
	}

	/// <summary>
	/// Scans every coin event without stopping, so when several are running the last one in list
	/// order supplies the texts. The language enum's byte value indexes each per-language array. If
	/// none is running, only isRunningEvent is cleared and the text fields keep their previous
	/// values.
	/// </summary>
	public void SetCurrentEventCoin()
	{
		isRunningEvent = false;

		int languageNo = (byte)GameConfig.instance.language;

		foreach(EventCoinEventInfo coinEventInfo in _coinEventList)
		{
			if(coinEventInfo.IsRunningEvent())
			{
				coinEventSprite = coinEventInfo.coinSpriteName;
				coinEventName = coinEventInfo.coinName[languageNo];
				eventTitle = coinEventInfo.eventTitle[languageNo];
				coinEventTooltip = coinEventInfo.coinEventToolTip[languageNo];

				isRunningEvent = true;
			}
		}
	}

	//타이틀 이벤트 같아도 소지 이벤트 코드가 다를때 .. 바꿔줘야 되니깐.
	public void ChangeMainEventInfo(EventCoinEventInfo coinEventInfo)
	{
		// A null event means no coin event: the user's coin count goes to 0, the code to -1, the
		// texts are emptied, and listeners get NotExistEvent.
		if (coinEventInfo == null) {
			isRunningEvent = false;

			LordUserManager.instance.lordUser.eventCoin = 0;
			LordUserManager.instance.lordUser.eventCoinCode = -1;
			coinEventSprite = string.Empty;
			coinEventName = string.Empty;
			eventTitle = string.Empty;
			coinEventTooltip = string.Empty;

			EventGenerator.instance.UpdateEventCoinChangeState (CoinEventStateType.NotExistEvent);

			return;
		}

		// Nothing happens when the user already holds this event's code. A different code resets
		// the user's coin count to 0, adopts the new code, loads the localized texts and raises
		// ChangeEvent.
		if (LordUserManager.instance.lordUser.eventCoinCode != coinEventInfo.eventCode)
		{
		
			isRunningEvent = true;
			
			LordUserManager.instance.lordUser.eventCoin = 0;
			LordUserManager.instance.lordUser.eventCoinCode = coinEventInfo.eventCode;
			
			int languageNo = (byte)GameConfig.instance.language;
			
			coinEventSprite = coinEventInfo.coinSpriteName;
			coinEventName = coinEventInfo.coinName[languageNo];
			eventTitle = coinEventInfo.eventTitle[languageNo];
			coinEventTooltip = coinEventInfo.coinEventToolTip[languageNo];
			
			EventGenerator.instance.UpdateEventCoinChangeState (CoinEventStateType.ChangeEvent);
		}
	}

	public void	AddEventRewardInfo(EventCoinRewardInfo coinRewardEventInfo)
	{
		_coinEventRewardList.Add (coinRewardEventInfo);
	}

	public void	AddEventEquipSuccessInfo(EventCoinEquipSuccessInfo equipSuccessInfo)
	{
		_coinEventEquipSuccessList.Add(equipSuccessInfo);
	}
	
	/// <summary>
	/// Writes the three coin lists as JSON strings under separate keys of the VALRITOEventCoin save
	/// type. LoadEventCoinDataCache reads back the same three keys.
	/// </summary>
	public void	SaveEventCoinDataCache()
	{
		string strData = "";

		strData = UtilFunc.JsonSerialize(_coinEventList);
		string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "coinEventList");
		ES2.Save<string>(strData, filePath);
		
		strData = UtilFunc.JsonSerialize(_coinEventRewardList);
		filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "coinEventRewardList");
		ES2.Save<string>(strData, filePath);

		strData = UtilFunc.JsonSerialize(_coinEventEquipSuccessList);
		filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "coinEventEquipSuccessList");
		ES2.Save<string>(strData, filePath);
	}

	/// <summary>
	/// Replaces each list with a newly deserialized object only when its key exists, so a missing
	/// key leaves the current list as it is. Code that took a list from a property getter earlier
	/// still holds the old instance.
	/// </summary>
	public void	LoadEventCoinDataCache()
	{
		string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "coinEventList");
		string strData = "";

		if(ES2.Exists(filePath))
		{
			strData = ES2.Load<string>(filePath);
			_coinEventList	= 		UtilFunc.JsonDeserialize<List<EventCoinEventInfo>>(strData);
		}	

		filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "coinEventRewardList");

		if(ES2.Exists(filePath))
		{
			strData = ES2.Load<string>(filePath);
			_coinEventRewardList	= 		UtilFunc.JsonDeserialize<List<EventCoinRewardInfo>>(strData);
		}

		filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOEventCoin, "coinEventEquipSuccessList");
		if (ES2.Exists(filePath))
		{
			strData = ES2.Load<string>(filePath);
			_coinEventEquipSuccessList = UtilFunc.JsonDeserialize<List<EventCoinEquipSuccessInfo>>(strData);
		}
	}


	public void SaveBuffEventDataCache()
	{
		string strData = "";

		strData = UtilFunc.JsonSerialize(_buffEvent);
		string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOBuffEvent, "buffEventList");
		ES2.Save<string>(strData, filePath);

	}

	/// <summary>
	/// Replaces _buffEvent wholesale from the buffEventList key written by SaveBuffEventDataCache.
	/// If the key is absent, the list is left unchanged.
	/// </summary>
	public void LoadBuffEventDataCache()
	{
		string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOBuffEvent, "buffEventList");
		string strData = "";

		if (ES2.Exists(filePath))
		{
			strData = ES2.Load<string>(filePath);
			_buffEvent = UtilFunc.JsonDeserialize<List<BuffEvent>>(strData);
		}
	}



	/// <summary>
	/// Returns the first running coin event that can award coins for type at the given place, or
	/// null. CoinRewardInDungeonAndExpedition acts as a wildcard on either side of the type match.
	/// An expedition request needs no place check. When regionID and dungeonID are both invalid,
	/// any event matches as long as the reward list is not empty. Otherwise a reward entry carrying
	/// this event's code must cover regionID or dungeonID.
	/// </summary>
	public EventCoinEventInfo GetCoinEventInfo(CoinEventGetType type, int regionID = -1, int dungeonID = -1)
	{
		foreach(EventCoinEventInfo coinEvent in _coinEventList)
		{
			if(coinEvent.IsRunningEvent() == false)
				continue;

			if(coinEvent.coinEventGetType != type && coinEvent.coinEventGetType !=  CoinEventGetType.CoinRewardInDungeonAndExpedition && type != CoinEventGetType.CoinRewardInDungeonAndExpedition)
				continue;

			if(type == CoinEventGetType.CoinRewardInExpedition)
				return coinEvent;

			if(Global.IsInvalidValue(regionID) && Global.IsInvalidValue(dungeonID) && _coinEventRewardList.Count > 0)
				return coinEvent;

			foreach (EventCoinRewardInfo rewardInfo in _coinEventRewardList)
			{
				if (rewardInfo.eventID == coinEvent.eventCode)
				{
					if(rewardInfo.IsValidEventRegion(regionID) || rewardInfo.IsValidEventDungeon(dungeonID))
					{
						return coinEvent;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first running event whose use type matches, or null.
	/// CoinEventUseShopAndEquipGrade matches any type from either side.
	/// </summary>
	public EventCoinEventInfo GetCoinEventInfo(CoinEventUseType type)
	{
		foreach(EventCoinEventInfo coinEvent in _coinEventList)
		{
			if(coinEvent.coinEventUseType != type && coinEvent.coinEventUseType != CoinEventUseType.CoinEventUseShopAndEquipGrade && type != CoinEventUseType.CoinEventUseShopAndEquipGrade)
				continue;
			
			if(coinEvent.IsRunningEvent() == true)
			{
				return coinEvent;
			}
		}
		return null;
	}


	public EventCoinEventInfo GetCoinEventInfoAtCode(int code)
	{
		foreach(EventCoinEventInfo coinEvent in _coinEventList)
		{
			if (coinEvent.eventCode == code)
			{
				return coinEvent;
			}
		}
		return null;
	}

	/// <summary>
	/// Passes the default region and dungeon ids, so for any type other than expedition a match
	/// also needs a non-empty reward list.
	/// </summary>
	public bool IsValidCoinGetEvent(CoinEventGetType type)
	{
		EventCoinEventInfo coinEvent = GetCoinEventInfo (type);
		if (coinEvent != null && coinEvent.IsRunningEvent ()) {
			return true;
		}

		return false;
	}

	public bool IsValidCoinUseEvent(CoinEventUseType type)
	{
		EventCoinEventInfo coinEvent = GetCoinEventInfo (type);
		if (coinEvent != null && coinEvent.IsRunningEvent ()) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Counts down to the end of the running shop-and-equip-grade coin event. It returns an empty
	/// string when there is no such event.
	/// </summary>
	public string GetCoinEventFuncTime()
	{
		DateTime	serverNow = UtilFunc.GetUtcNow();
		string leftTime = string.Empty;

		EventCoinEventInfo coinEvent = GetCoinEventInfo(CoinEventUseType.CoinEventUseShopAndEquipGrade);
		if(coinEvent == null) {
			return string.Empty;
		}

		// endDay minus GetUtcNow. With 2 days 3 h left, the result is the localized days text
		// filled with 2. With 5 h 7 min left, diff.Days is 0 and the result is 05:07.
		TimeSpan diff = coinEvent.endDay - serverNow;

		
		if (diff.Days > 0)
		{
			leftTime = string.Format(StringTableManager.GetString(UIText.EventCoinEventLeftTimeDays), diff.Days);
		}
		else
		{
			leftTime = string.Format("{0:00}:{1:00}", diff.Hours, diff.Minutes);
		}

		return leftTime;
	}

	/// <summary>
	/// Returns the cost of the first entry whose baseEquipEnchant equals enchant, or -1. The size
	/// guard returns -1 before any search whenever enchant is not below Count, for example enchant
	/// 3 with three entries.
	/// </summary>
	public int GetCoinEquipGradeNeedCost(int enchant, int grade)
	{
		if (_coinEventEquipSuccessList == null || _coinEventEquipSuccessList.Count <= enchant)
			return -1;
		
		for (int i = 0; i < _coinEventEquipSuccessList.Count; i++)
		{
			if (_coinEventEquipSuccessList[i].baseEquipEnchant == enchant)
			{
				return _coinEventEquipSuccessList[i].GetCost(grade);
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns a fixed 30 whatever the arguments.
	/// </summary>
	public int GetCoinRuneGradeNeedCost(int enchant, int grade)
	{
		return 30;
	}


	/// <summary>
	/// Inserts or updates by eventID. A new id adds an event with all three values. An existing one
	/// only gets its eventValue overwritten and keeps its original eventType.
	/// </summary>
	public PaymentEvent UpdatePaymentEvent(PaymentEventType eventType, int eventID, int eventValue)
	{
		PaymentEvent ev = GetPaymentEvent (eventID);
		if (ev == null)
		{
			ev = new PaymentEvent(eventType, eventID, eventValue);
			_paymentEventList.Add(ev);
			return ev;
		}
		ev.eventValue = eventValue;
		return ev;
	}

	/// <summary>
	/// Returns the first event of eventType whose shop window is open now. A FirstPayment event
	/// counts only while its eventValue is 0 or less.
	/// </summary>
	public PaymentEvent GetEnablePaymentEvent(PaymentEventType eventType)
	{
		for (int i = 0; i < _paymentEventList.Count; i++)
		{
			PaymentEvent ev = _paymentEventList[i];
			if (eventType != ev.eventType)
				continue;
			if (IsEnablePaymentEvent(ev.eventID) == false)
				continue;
			if (ev.eventType == PaymentEventType.FirstPayment) {
				if (ev.eventValue > 0)
					continue;
			}
			if (ev.eventType == PaymentEventType.Accumlate) {
				// An accumulate event counts only while PaymentBonusRewardManager returns a bonus
				// reward for it with these arguments.
				PaymentBonusReward bonusReward = PaymentBonusRewardManager.instance.GetPaymentBonusRewardByEventID(ev.eventID, 8, true);
				if(bonusReward == null)
					continue;
			}
			return ev;
		}
		return null;
	}

	public PaymentEvent GetPaymentEvent(int eventID)
	{
		if (Global.IsInvalidValue (eventID))
			return null;
		for (int i = 0; i < _paymentEventList.Count; i++)
		{
			PaymentEvent ev = _paymentEventList[i];
			if (eventID == ev.eventID)
				return ev;
		}
		return null;
	}

	/// <summary>
	/// Open means a payment shop event exists for eventID and the current UTC ticks lie within its
	/// start and end ticks, both ends included.
	/// </summary>
	public bool IsEnablePaymentEvent(int eventID)
	{
		ShopEventInfo sEvent = ShopManager.instance.GetEventInfoByEventID(eventID, ShopSellEventType.Payment);
		if (sEvent == null)
			return false;
		long now = UtilFunc.GetUtcNow().Ticks;
		if (sEvent.startTimeTicks > now)
			return false;
		if (sEvent.endTimeTicks < now)
			return false;
		return true;
	}

	/// <summary>
	/// Finds the popup entry for eventType, then the payment shop event it names, and formats the
	/// time left like GetCoinEventFuncTime. A missing entry at either step gives an empty string.
	/// </summary>
	public string GetPaymentEventFuncTime(PaymentEventType eventType)
	{
		DateTime nowTime = UtilFunc.getServetDatime();
		string leftTime = string.Empty;

		PaymentBonusPopup data = PaymentBonusPopupManager.GetDataWithValue(2, (int)eventType);
		if(data == null) {
			return string.Empty;
		}
		
		ShopEventInfo check = ShopManager.instance.GetEventInfoByEventID(data.eventNum, ShopSellEventType.Payment);
		if (check == null)
			return string.Empty;

		// Past or at the end it returns 00:00, so the difference below is never negative.
		if (nowTime.Ticks >= check.endTime.Ticks)
			return "00:00";

		TimeSpan diff = check.endTime - nowTime;
		if (diff.Days > 0)
		{
			leftTime = string.Format(StringTableManager.GetString(UIText.EventCoinEventLeftTimeDays), diff.Days);
		}
		else
		{
			leftTime = string.Format("{0:00}:{1:00}", diff.Hours, diff.Minutes);
		} 

		return leftTime;
	}

	/// <summary>
	/// Updates payment events from a shop purchase result and opens the reward window when a
	/// first-payment or accumulation reward was newly reached.
	/// </summary>
	public void ShowPaymentRewardResult(Result_SHOP_BUY buyResult)
	{
		if(buyResult.first_event == true) {
			bool showPopup = false;
			// The popup decision comes before UpdatePaymentEvent sets the value to 1. After that
			// update, GetEnablePaymentEvent would skip this first-payment event because its value
			// would be above 0.
			PaymentEvent firstPayment = EventManager.instance.GetEnablePaymentEvent(PaymentEventType.FirstPayment);
			if(firstPayment != null && firstPayment.eventValue <= 0) {
				showPopup = true;
			}

			EventManager.instance.UpdatePaymentEvent(PaymentEventType.FirstPayment, 101, 1);
			
			if(showPopup) {
				EventGenerator.instance.UpdateGUI (GUIEventType.ShopMainReposition, WindowType.None);
				PayEventRewardGUI payEventGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.PayEventReward) as PayEventRewardGUI;
				if (payEventGUI != null) {
					payEventGUI.SetFirstReward(101);
					MainLobbyGUI mainLobby = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
					if(mainLobby) {
						mainLobby.UpdateFirstPayRewardButton();
					}
				}
			}
		}
		
		if(buyResult.lord_shop_event != null && Global.IsValidValue(buyResult.lord_shop_event.event_no) == true) {
			bool showPopup = false;
			PaymentEvent accumEvent = EventManager.instance.GetPaymentEvent(buyResult.lord_shop_event.event_no);
			// The popup shows only when the new cash_jewel total exceeds the stored value and the
			// result lists conditions. This check runs before the update below overwrites the
			// stored value. An unknown event_no gives no popup, but the update still adds it.
			if(accumEvent != null && buyResult.lord_shop_event.event_condition_arr != null && buyResult.lord_shop_event.event_condition_arr.Length > 0
			   && buyResult.lord_shop_event.cash_jewel > accumEvent.eventValue) {
				showPopup = true;
			}

			EventManager.instance.UpdatePaymentEvent(PaymentEventType.Accumlate, buyResult.lord_shop_event.event_no, buyResult.lord_shop_event.cash_jewel);

			if(showPopup) {
				EventGenerator.instance.UpdateGUI (GUIEventType.ShopMainReposition, WindowType.None);
				PayEventRewardGUI payEventGUI = GUIManager.instance.OpenAndReturnWindow(WindowType.PayEventReward) as PayEventRewardGUI;
				if (payEventGUI != null) {
					payEventGUI.SetAccumReward(buyResult.lord_shop_event.event_no, buyResult.lord_shop_event.event_condition_arr);
				}
			}
		}
	}

	/// <summary>
	/// Clears isPopupDisplayed on every payment event. No other state changes.
	/// </summary>
	public void ResetDaliyData()
	{
		for(int i = 0; i < _paymentEventList.Count; i++)
		{
			PaymentEvent pEvent = _paymentEventList[i];
			pEvent.isPopupDisplayed = false;
		}
	}

	public void AddBuffEvent(BuffEvent eventInfo)
	{
		_buffEvent.Add(eventInfo);
	}

	//버프 이벤트로 걸려있는 NO리스트를 얻어옴(중복 체크해서)
	public BuffEvent GetCurrentBuffEvent(int creatureNum, RegionType regionType = RegionType.None)
	{
		// Returns the first buff event that passes the creature, region-type and date filters, or
		// null. An invalid creatureNum turns off the creature filter, and RegionType.None turns
		// off the region filter.
		foreach (BuffEvent evt in _buffEvent)
		{
			// 해당 몬스터에 해당되는 지 체크.(없으면 무시)
			if (Global.IsValidValue(creatureNum) && DataFunc.ConvertU32(evt.creatureNum) != creatureNum)
				continue;

			// 해당 지역 타입인 지 체크(던전)
			if (CheckStageType(evt.targetContents, regionType) == false)
				continue;

			// 날짜가 적용되는 지 체크
			if (CheckBuffEventTime(evt) == false)
				continue;

			return evt;
		}
		
		return null;
	}
	
	//타입 비교
	private bool CheckStageType(string targetContents, RegionType regionType)
	{
		//스테이지 타입이 없으면 무시
		if (regionType == RegionType.None)
			return true;

		// 0=회랑, 1=공훈, 2=무한, 3=특수(몬스터 공성), 4=특수(로스트)
		if (targetContents.Length <= (byte)regionType) // 그런 타입이 없다면 아예 체크도 안함.
			return false;

		// targetContents is a flag string indexed by the region type's byte value. With "01001",
		// byte value 1 gives true and byte value 2 gives false. Byte value 5 was already rejected
		// by the length check.
		if (targetContents[(byte)regionType] == '1')
			return true;

		return false;
	}
	
	//날짜 비교
	private bool CheckBuffEventTime(BuffEvent data)
	{
		// Uses device UTC time, includes both the start and end dates, and reads the clock once
		// for each bound.
		if (data.startDate <= UtilFunc.GetUtcDeviceTime() && UtilFunc.GetUtcDeviceTime() <= data.endDate)
		{
			return true;
		}
		
		return false;
	}

	// No가 이미 있으면 추가 안함
	public List<int> GetCurrentBuffEventNo(RegionType type)
	{
		// Applies no creature filter. It collects the eventNo of every buff active now for the
		// region type, each number only once, in list order. RegionType.None accepts every buff.
		List<int> buffNoList = new List<int>();

		foreach (BuffEvent data in _buffEvent)
		{
			if(CheckStageType(data.targetContents, type) == false)
				continue;

			if(CheckBuffEventTime(data) == false)
				continue;

			//중복 검사.
			if(buffNoList.Contains(data.eventNo) == false)
				buffNoList.Add(data.eventNo);
		}

		return buffNoList;
	}

	public string GetBuffEventContentsString(BuffEvent eventData)
	{
		// Builds the localized names of the region types flagged in targetContents, in a fixed
		// order.
		string contentsName = string.Empty;

		//0=회랑, 1=공훈, 2=무한, 3=특수(몬스터 공성), 4=특수(로스트)
		if (CheckStageType(eventData.targetContents, RegionType.Normal))
		{
			contentsName += string.Format("{0}, ", StringTableManager.GetString(MenuType.WorldMap));
		}
		if (CheckStageType(eventData.targetContents, RegionType.DailyDungeon))
		{
			contentsName += string.Format("{0}, ", StringTableManager.GetString(MenuType.DailyDungeon));
		}
		if (CheckStageType(eventData.targetContents, RegionType.InfinityDungeon))
		{
			contentsName += string.Format("{0}, ", StringTableManager.GetString(MenuType.InfinityDungeon));
		}
		if (CheckStageType(eventData.targetContents, RegionType.Defense))
		{
			contentsName += string.Format("{0}, ", StringTableManager.GetString(MenuType.DefenseList));
		}

		if (CheckStageType(eventData.targetContents, RegionType.LostIsland))
		{
			// The lost-island name is appended without a separator, so when it is not flagged the
			// text ends with ", ". For example, flags for only Normal and DailyDungeon give two
			// names, each followed by ", ".
			contentsName += StringTableManager.GetString(UIText.LostIslandTitle);
		}

		return contentsName;
	}
}
