/*
 * Turns rows of the server's event tables into runtime event objects and answers whether each
 * event is active now. GameEventInfo combines a date range, a daily clock window and weekday flags
 * into term bounds and a next start and end, and IsRunningEvent checks all three against the event
 * clock. The coin event classes hold a coin event's period, its region or dungeon reward rules and
 * its enchant probability and cost lists. Each is filled through an Add method that sets the id
 * and then calls UpdateEventInfo. PaymentEvent keeps a per-day popup-shown flag in an ES2 save
 * file, and BuffEvent only carries values.
 */
using System;

/// <summary>
/// Built from one EventTable row. UpdateEventInfo can be called again on the same instance, and
/// every call recomputes the terms and next times through BuildNextEventTime.
/// </summary>
public class GameEventInfo : GameEventInfoBase
{
	private int _regionID;

	protected DateTime _startTime;

	protected DateTime _endTime;

	protected DateTime _startEventTerm;

	protected DateTime _endEventTerm;

	protected DateTime _displayendEventTerm;

	protected DateTime _nextStartTime;

	protected DateTime _nextEndTime;

	private int _dungeonID;

	private EventControlType _controlType;

	/// <summary>
	/// Indexed by DayOfWeek value, 0 for Sunday through 6 for Saturday, both where UpdateEventInfo
	/// fills it and where IsRunningEvent and GetNextEventDayOfWeek read it.
	/// </summary>
	private bool[] dayOfTheWeek = new bool[7];

	private float _expRate;

	private float _goldRate;

	private float _lordExpRate;

	private float _manastoneChanceRate;

	private float _costStaminaRate;

	private float _heroGene;

	public int regionID { get { return this._regionID; } }
	public DateTime startTime { get { return this._startTime; } }
	public DateTime endTime { get { return this._endTime; } }
	public DateTime startEventTerm { get { return this._startEventTerm; } }
	public DateTime endEventTerm { get { return this._endEventTerm; } }
	public DateTime displayEndEventTerm { get { return this._displayendEventTerm; } }
	public DateTime nextStartTime { get { return this._nextStartTime; } }
	public DateTime nextEndTime { get { return this._nextEndTime; } }
	public int dungeonID { get { return this._dungeonID; } }
	public EventControlType controlType { get { return this._controlType; } }
	/// <summary>
	/// Any index outside 0 to 6 throws from the array.
	/// </summary>
	public bool this[int index] { get { return dayOfTheWeek[index]; } }
	public float expRate { get { return this._expRate; } }
	public float goldRate { get { return this._goldRate; } }
	public float lordExpRate { get { return this._lordExpRate; } }
	public float manastoneChanceRate { get { return this._manastoneChanceRate; } }
	public float costStaminaRate { get { return this._costStaminaRate; } }
	public float heroGene { get { return this._heroGene; } }

	public string tooltip;

	public GameEventInfo(EventTable eventTable)
	{
		// eventCode is set only here; UpdateEventInfo leaves it unchanged.
		this.eventCode = eventTable.idx;
		this.UpdateEventInfo(eventTable);
	}

	public void UpdateEventInfo(EventTable eventTable)
	{
		this._regionID = DataFunc.ConvertHexU32(eventTable.region_code);
		this._dungeonID = DataFunc.ConvertHexU32(eventTable.dungeon_code);
		this._controlType = (EventControlType)eventTable.control_type;

		this.startDay = eventTable.start_date;
		// Takes the date from end_date and only the clock from start_time, so _startTime and
		// _endTime fall on one day and their difference is the daily window length.
		this._startTime = new DateTime(eventTable.end_date.Year, eventTable.end_date.Month, eventTable.end_date.Day, eventTable.start_time.Hour, eventTable.start_time.Minute, eventTable.start_time.Second);

		this.endDay = eventTable.end_date;
		this._endTime = new DateTime(eventTable.end_date.Year, eventTable.end_date.Month, eventTable.end_date.Day, eventTable.end_time.Hour, eventTable.end_time.Minute, eventTable.end_time.Second);

		this.dayOfTheWeek[0] = eventTable.sunday;
		this.dayOfTheWeek[1] = eventTable.monday;
		this.dayOfTheWeek[2] = eventTable.tuesday;
		this.dayOfTheWeek[3] = eventTable.wednesday;
		this.dayOfTheWeek[4] = eventTable.thursday;
		this.dayOfTheWeek[5] = eventTable.friday;
		this.dayOfTheWeek[6] = eventTable.saturday;

		this._expRate = eventTable.main_crs_exp_rate;
		this._goldRate = eventTable.main_gold_rate;
		this._lordExpRate = eventTable.main_lord_exp_rate;
		this._manastoneChanceRate = eventTable.main_manastone_rate;

		this._heroGene = eventTable.main_gene_rate;
		this._costStaminaRate = eventTable.cost_stamina_rate;

		this.tooltip = eventTable.tooltip;

		// Must stay last: it reads startDay, endDay, both clock times and the weekday flags set
		// above.
		BuildNextEventTime();
	}

	public void BuildNextEventTime()
	{
		// Uses UtilFunc.GetUtcNow, while IsRunningEvent uses EventManager's GetEventUtcNow.
		DateTime utcNow = UtilFunc.GetUtcNow();

		// Term start is the first date at the daily start clock, e.g. start_date the 3rd with
		// start_time 10:00 gives the 3rd at 10:00.
		this._startEventTerm = new DateTime(startDay.Year, startDay.Month, startDay.Day, this._startTime.Hour, this._startTime.Minute, this._startTime.Second);

		this._endEventTerm = new DateTime(endDay.Year, endDay.Month, endDay.Day, this._endTime.Hour, this._endTime.Minute, this._endTime.Second);

		// 시간을 00시라고 입력했을시 다른날로 계산될 수 있으니 +1일을 해준다.
		if (this._endEventTerm.Hour == 0)
		{
			this._endEventTerm = this._endEventTerm.AddDays(1);
		}

		// Only this display copy is shifted by midnightOffsetMinute minutes; IsRunningEvent checks
		// against _endEventTerm.
		this._displayendEventTerm = this._endEventTerm.AddMinutes(EventManager.instance.midnightOffsetMinute);

		// Records in EventManager the day of month on which the next times were last built.
		EventManager.instance.updateEventDay = utcNow.Day;

		// Daily window length, e.g. start 10:00 and end 22:00 give 12 hours of ticks; every next
		// end below and today's end in IsRunningEvent is a start plus this.
		endToStartTicks = this._endTime.Ticks - this._startTime.Ticks;

		// 이미 지난 일자이면...
		if (this._endEventTerm.Ticks < utcNow.Ticks)
		{
			// 혹시나 다음의 이벤트시간을 계산할 필요가 있으니...
			this._nextStartTime = this.startEventTerm;
			// After the term has ended, the next start stays at the term's first day, which lies
			// in the past.
			this._nextEndTime = this._nextStartTime.AddTicks(endToStartTicks);
			return;
		}

		// 아직 이벤트 기간이 도래하지 않았으면...
		if (this.startEventTerm.Ticks > utcNow.Ticks)
		{
			this._nextStartTime = this.startEventTerm;
			this._nextEndTime = this._nextStartTime.AddTicks(endToStartTicks);
			return;
		}

		int nextDayCount;
		// Inside the term, finds the nearest flagged weekday, with today as offset 0; when no
		// weekday is flagged, the next start is pushed ten years ahead.
		if (GetNextEventDayOfWeek(utcNow, out nextDayCount) == false)
		{
			this._nextStartTime = utcNow.AddYears(10);
			this._nextEndTime = this._nextStartTime.AddTicks(endToStartTicks);
			return;
		}

		if (nextDayCount != 0)
		{
			utcNow = utcNow.AddDays(nextDayCount);
		}

		// With offset 0 this is today's start clock, even when that clock has already passed.
		this._nextStartTime = new DateTime(utcNow.Year, utcNow.Month, utcNow.Day,
										this.startEventTerm.Hour, this.startEventTerm.Minute, this.startEventTerm.Second);
		this._nextEndTime = this._nextStartTime.AddTicks(endToStartTicks);
	}

	/// <summary>
	/// Walks at most seven days from currentTime's weekday, wrapping Saturday to Sunday, and
	/// returns the offset of the first flagged day. From Thursday with only Monday flagged: Thu,
	/// Fri, Sat, Sun fail and Mon matches at i 4, so nextDay is 4. It returns false when no flag is
	/// set.
	/// </summary>
	bool GetNextEventDayOfWeek(DateTime currentTime, out int nextDay)
	{
		int currentDayOfWeek = (int)currentTime.DayOfWeek;
		nextDay = 0;

		for (int i = 0; i < (int)(DayOfWeek.Saturday + 1); i++)
		{
			if (this.dayOfTheWeek[currentDayOfWeek] == true)
			{
				nextDay = i;
				return true;
			}

			// Sat -> Sun
			if (currentDayOfWeek == (int)DayOfWeek.Saturday)
			{
				currentDayOfWeek = (int)DayOfWeek.Sunday;
				continue;
			}

			currentDayOfWeek++;
		}

		return false;
	}

	/// <summary>
	/// True only when the id matches, the stored id passes Global.IsInvalidValue, and the event is
	/// running now; IsValidEventRegion follows the same order.
	/// </summary>
	public bool IsValueEventDungeon(int dungeonID)
	{
		if (this._dungeonID != dungeonID)
		{
			return false;
		}

		if (Global.IsInvalidValue(this._dungeonID))
		{
			return false;
		}

		return IsRunningEvent();
	}

	public bool IsValidEventRegion(int RegionID)
	{
		if (this._regionID != RegionID)
		{
			return false;
		}

		if (Global.IsInvalidValue(this._regionID))
		{
			return false;
		}

		return IsRunningEvent();
	}

	/// <summary>
	/// Only TimeAndReward and Reward can return true. DungeonOff and any other control type fall to
	/// false.
	/// </summary>
	public bool IsRunningEvent()
	{
		DateTime currentTime = EventManager.instance.GetEventUtcNow();

		switch (this._controlType)
		{
		case EventControlType.DungeonOff:
			return false;

		case EventControlType.TimeAndReward:
		case EventControlType.Reward:
			// Both types share one rule: a flagged weekday, inside the whole term, and inside
			// today's daily window.
			if (dayOfTheWeek[(int)currentTime.DayOfWeek] == false)
				return false;
			if (this._startEventTerm.Ticks > currentTime.Ticks)
				return false;
			if (this._endEventTerm.Ticks < currentTime.Ticks)
				return false;

			// Rebuilds the window on the current date. With start 10:00 and 12 hours, 23:00 on a
			// flagged day inside the term gives todayEnd 22:00, so the event is not running.
			DateTime todayStartTerm = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day,
													this._startEventTerm.Hour, this._startEventTerm.Minute, this._startEventTerm.Second);
			DateTime todayEndTerm = todayStartTerm.AddTicks(endToStartTicks);

			if (todayStartTerm.Ticks > currentTime.Ticks)
				return false;
			if (todayEndTerm.Ticks < currentTime.Ticks)
				return false;

			return true;
		}

		return false;
	}
}

/// <summary>
/// Holds one coin event. AddEventCoinEventInfo sets eventCode and then fills the rest through
/// UpdateEventInfo.
/// </summary>
public class EventCoinEventInfo : GameEventInfoBase
{
	public CoinEventGetType coinEventGetType;
	public CoinEventUseType coinEventUseType;

	public System.Collections.Generic.List<string> coinName = new System.Collections.Generic.List<string>();
	public string coinSpriteName;

	public System.Collections.Generic.List<string> eventTitle = new System.Collections.Generic.List<string>();
	public string coocooSprite;
	public System.Collections.Generic.List<string> coinEventToolTip = new System.Collections.Generic.List<string>();

	public EventCoinEventInfo()
	{
	}

	public void AddEventCoinEventInfo(SystemEventCoinEventTable coinEventTable)
	{
		this.eventCode = coinEventTable.event_code;
		this.UpdateEventInfo(coinEventTable);
	}

	/// <summary>
	/// Adds to the three lists without clearing them, so another call on the same instance appends
	/// the entries again.
	/// </summary>
	public void UpdateEventInfo(SystemEventCoinEventTable coinEventTable)
	{
		this.startDay = coinEventTable.start_date;
		this.endDay = coinEventTable.end_date;

		for (int i = 0; i < coinEventTable.event_title.Length; ++i)
		{
			this.coinEventToolTip.Add(coinEventTable.event_title[i]);
		}
		for (int i = 0; i < coinEventTable.coin_name.Length; ++i)
		{
			this.coinName.Add(coinEventTable.coin_name[i]);
		}
		this.coinSpriteName = coinEventTable.coin_img;
		for (int i = 0; i < coinEventTable.event_title.Length; ++i)
		{
			this.eventTitle.Add(coinEventTable.event_title[i]);
		}
		this.coocooSprite = coinEventTable.coocoo_img;
		this.coinEventGetType = ((CoinEventGetType)coinEventTable.event_type);
		this.coinEventUseType = ((CoinEventUseType)coinEventTable.event_use_type);

	}

	/// <summary>
	/// Compares the full start_date and end_date timestamps, with both bounds inclusive; no daily
	/// window or weekday applies here.
	/// </summary>
	public bool IsRunningEvent()
	{
		DateTime utcNow = UtilFunc.GetUtcNow();
		if (this.startDay.Ticks > utcNow.Ticks)
			return false;
		if (this.endDay.Ticks < utcNow.Ticks)
			return false;
		return true;
	}

	/// <summary>
	/// True only before the start; once the event has begun or ended it returns false.
	/// </summary>
	public bool PossibleRunningEvent()
	{
		DateTime utcNow = UtilFunc.GetUtcNow();
		if (this.startDay.Ticks > utcNow.Ticks)
			return true;

		return false;
	}
}

/// <summary>
/// One reward rule of a coin event, tied either to a region or to a single dungeon.
/// </summary>
public class EventCoinRewardInfo
{
	public int eventID;
	public CoinEventGetType coinEventGetType;
	public int regionID;
	public int dungeonID;
	public float rewardRate; // 기본 보상코인 수량과 비율
	public int rewardMin; // 최소 보상 코인
	public int rewardMax; // 최대 보상 코인

	public EventCoinRewardInfo()
	{
	}

	public void AddEventCoinRewardInfo(SystemEventCoinRewardTable coinEventRewardTable)
	{
		this.eventID = coinEventRewardTable.event_code;
		this.UpdateEventInfo(coinEventRewardTable);
	}

	public void UpdateEventInfo(SystemEventCoinRewardTable coinEventRewardTable)
	{
		this.coinEventGetType = (CoinEventGetType)coinEventRewardTable.event_type;
		this.regionID = DataFunc.ConvertHexU32(coinEventRewardTable.region_code);
		this.dungeonID = DataFunc.ConvertHexU32(coinEventRewardTable.dungeon_code);
		// Normalized with mission number 0. IsValidEventDungeon normalizes its argument the same
		// way, so both sides compare in one form.
		this.dungeonID = GameRule.GetDungeonIDAsMissionNo(this.dungeonID, 0);
		this.rewardRate = coinEventRewardTable.reward_rate;
		this.rewardMin = coinEventRewardTable.reward_min;
		this.rewardMax = coinEventRewardTable.reward_max;
	}

	public bool IsValidEventRegion(int RegionID)
	{
		// Rejects an invalid stored region before comparing ids, so an unset region never matches.
		if (Global.IsInvalidValue(this.regionID))
		{
			return false;
		}

		if (this.regionID != RegionID)
		{
			return false;
		}

		return true;
	}

	public bool IsValidEventDungeon(int targetDungeonID)
	{
		int dungeonID = GameRule.GetDungeonIDAsMissionNo(targetDungeonID, 0);

		// Region rule: a valid region without a dungeon matches any dungeon whose DungeonData
		// lists that region; a dungeon missing from DungeonDataManager gives false.
		if (Global.IsValidValue(this.regionID) && Global.IsInvalidValue(this.dungeonID)) // region event
		{
			DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);
			if (dungeonData == null)
			{
				return false;
			}

			return IsValidEventRegion(dungeonData.regionId);
		}
		else
		{
			// Dungeon rule: both normalized ids must be valid and equal.
			if (Global.IsInvalidValue(this.dungeonID) || Global.IsInvalidValue(dungeonID))
			{
				return false;
			}

			if (this.dungeonID == dungeonID)
			{
				return true;
			}
		}

		return false;
	}
}

/// <summary>
/// One coin event's enchant table. UpdateEventInfo replaces both lists, so a repeated call leaves
/// exactly the newest values.
/// </summary>
public class EventCoinEquipSuccessInfo
{
	public int eventID;
	public int baseEquipEnchant;
	public System.Collections.Generic.List<float> eventProb;
	public System.Collections.Generic.List<int> coinCost;

	public EventCoinEquipSuccessInfo()
	{
	}

	public void AddEventCoinEquipSuccessInfo(SystemEventCoinEquipSuccessProb equipSuccessProb)
	{
		this.eventID = equipSuccessProb.event_code;
		this.UpdateEventInfo(equipSuccessProb);
	}

	public void UpdateEventInfo(SystemEventCoinEquipSuccessProb equipSuccessProb)
	{
		this.baseEquipEnchant = equipSuccessProb.base_equip_enchant;
		if (this.eventProb == null)
		{
			this.eventProb = new System.Collections.Generic.List<float>();
		}
		this.eventProb.Clear();
		foreach (float _prob in equipSuccessProb.event_prob)
		{
			this.eventProb.Add(_prob);
		}

		if (this.coinCost == null)
		{
			this.coinCost = new System.Collections.Generic.List<int>();
		}
		this.coinCost.Clear();
		foreach (int _coin in equipSuccessProb.coin_cost)
		{
			this.coinCost.Add(_coin);
		}

	}

	/// <summary>
	/// quality is a zero-based index; e.g. with 4 entries, quality 4 returns -1, as does a list
	/// never filled.
	/// </summary>
	public float GetProb(int quality)
	{
		if (this.eventProb == null || this.eventProb.Count <= quality)
		{
			return -1f;
		}
		return this.eventProb[quality];
	}

	/// <summary>
	/// grade counts from 1, so grade 1 reads coinCost[0]; e.g. with 3 costs, grade 4 returns -1.
	/// </summary>
	public int GetCost(int grade)
	{
		if (this.coinCost == null || this.coinCost.Count <= grade - 1)
		{
			return -1;
		}
		return this.coinCost[grade - 1];
	}

}
public class PaymentEvent
{
    /// <summary>
    /// Leaves only the three-argument constructor for building instances.
    /// </summary>
    private PaymentEvent()
    {
    }

	public PaymentEvent(PaymentEventType eventType, int eventID, int eventValue)
    {
        _eventType = eventType;
        _eventID = eventID;
        _eventValue = eventValue;
    }

    public PaymentEventType eventType
    {
        get { return _eventType; }
    }

    public int eventID
    {
        get { return _eventID; }
    }

	public bool isPopupDisplayed
	{
		// Loads once from the save file while the field still holds its starting -1 and
		// Global.IsInvalidValue reports it; a missing file or another day leaves it at 0.
		get
		{
			if (Global.IsInvalidValue(_isPopupDisplayed))
			{
				_isPopupDisplayed = 0;

				// Each event id has its own file, payEvent followed by the id.
				string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData
													   , string.Format("payEvent{0}", eventID));

				string fileData = ES2.Exists(filePath) == true ? ES2.Load<string>(filePath) : null;
				if (fileData != null)
				{
					// Stored as day and flag joined by an underscore, the format the setter
					// writes.
					string[] eventInfo = fileData.Split(new char[] { '_' });

					int day = 0;
					int.TryParse(eventInfo[0], out day);

					// Compares only the day of month against the device's UTC time, so a flag
					// saved on another day is not restored.
					if (day == UtilFunc.GetUtcDeviceTime().Day)
					{
						int displayed = 0;
						int.TryParse(eventInfo[1], out displayed);

						_isPopupDisplayed = displayed;
					}
				}
			}

			return (_isPopupDisplayed == 0) ? false : true;
		}

		set
		{
			// Writes the file only when the flag changes; setting the current value does nothing.
			int displayed = (value == true) ? 1 : 0;
			if (_isPopupDisplayed == displayed)
			{
				return;
			}

			_isPopupDisplayed = displayed;

			string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData
																	   , string.Format("payEvent{0}", eventID));
			// E.g. setting true on the 14th saves 14_1.
			ES2.Save(string.Format("{0}_{1}"
						, UtilFunc.GetUtcDeviceTime().Day
						, _isPopupDisplayed), filePath);
		}
	}

	public int eventValue
	{
		get { return _eventValue; }
		set { _eventValue = value; }
	}

	private PaymentEventType _eventType;

	private int _eventID;

	private int _eventValue;

	/// <summary>
	/// -1 means not loaded yet; afterwards the field holds 0 or 1.
	/// </summary>
	private int _isPopupDisplayed = -1;
}

/// <summary>
/// Plain container: every property reads and writes its field with no checks.
/// </summary>
public class BuffEvent
{
	private int _eventNo;
	private string _creatureNum;
	private float _buffHp;
	private float _buffAp;
	private string _targetContents;
	private DateTime _startDate;
	private DateTime _endDate;

	public BuffEvent() { }

	public int eventNo { get { return _eventNo; } set { _eventNo = value; } }
	public string creatureNum { get { return _creatureNum; } set { _creatureNum = value; } }
	public float buffHp { get { return _buffHp; } set { _buffHp = value; } }
	public float buffAp { get { return _buffAp; } set { _buffAp = value; } }
	public string targetContents { get { return _targetContents; } set { _targetContents = value; } }
	public DateTime startDate { get { return _startDate; } set { _startDate = value; } }
	public DateTime endDate { get { return _endDate; } set { _endDate = value; } }
}

/// <summary>
/// One timed event as the server's event table sends it (GET_EVENT_TABLE): where and when it runs,
/// on which weekdays, and the rates it sets. Region and dungeon codes are hex ids; only the time of
/// day of start_time and end_time is used.
/// </summary>
public class EventTable
{
	public int idx;
	public string region_code;
	public string dungeon_code;
	/// <summary>
	/// GameEventInfo casts this to EventControlType; only TimeAndReward and Reward can make
	/// IsRunningEvent true.
	/// </summary>
	public int control_type;
	public DateTime start_date;
	public DateTime end_date;
	public DateTime start_time;
	public DateTime end_time;
	public bool sunday;
	public bool monday;
	public bool tuesday;
	public bool wednesday;
	public bool thursday;
	public bool friday;
	public bool saturday;
	public float main_crs_exp_rate;
	public float main_gold_rate;
	public float main_lord_exp_rate;
	public float main_manastone_rate;
	public float main_gene_rate;
	public float cost_stamina_rate;
	public string tooltip;
}

/// <summary>
/// One coin event as the server's event coin table sends it: its code and period, its titles and
/// coin names per language, the coin and coocoo images, and how the coin is got and used.
/// </summary>
public class SystemEventCoinEventTable
{
	public int event_code;
	public DateTime start_date;
	public DateTime end_date;
	public string[] event_title;
	public string[] coin_name;
	public string coin_img;
	public string coocoo_img;
	public int event_type;
	public int event_use_type;
}

/// <summary>
/// Where a coin event pays coins: the event, how coins are got, the region and dungeon (hex ids)
/// and the reward rate with its bounds.
/// </summary>
public class SystemEventCoinRewardTable
{
	public int event_code;
	public int event_type;
	public string region_code;
	public string dungeon_code;
	public float reward_rate;
	/// <summary>
	/// Copied unchanged to rewardMin; nothing here clamps against reward_max.
	/// </summary>
	public int reward_min;
	public int reward_max;
}

/// <summary>
/// A coin event's equipment enchant table: from which enchant level it applies, and per quality the
/// success probability and the coin cost.
/// </summary>
public class SystemEventCoinEquipSuccessProb
{
	public int event_code;
	public int base_equip_enchant;
	/// <summary>
	/// GetProb reads this by quality as a zero-based index.
	/// </summary>
	public float[] event_prob;
	/// <summary>
	/// GetCost reads this at grade minus one, so the first entry belongs to grade 1.
	/// </summary>
	public int[] coin_cost;
}
