using System;
using System.Collections.Generic;

/// <summary>
/// The player's achievement events: the missions of each event with their progress (attendance
/// missions and other activities), the reward chosen in each attendance mission event, and the
/// schedule version held. Answers the lobby buttons, the hero choice and the guide process.
/// An event the player has a reward state in is an attendance mission; the others are activities.
/// </summary>
public class AchievementEventManager
{
	private static readonly AchievementEventManager _instance = new AchievementEventManager();
	public static AchievementEventManager instance
	{
		get { return _instance; }
	}

	public delegate void DelegateUpdateAttendanceMissionState();
	public event DelegateUpdateAttendanceMissionState OnUpdateAttendanceMissionState;

	/// <summary>Version of the schedule held; the schedule request sends it.</summary>
	public int event_time_idx = 0;

	private readonly List<AchievementEventInfo> _achievements = new List<AchievementEventInfo>();
	private readonly Dictionary<int, AchievementEventReward> _rewards = new Dictionary<int, AchievementEventReward>();

	private bool _isExistUnidentifiedAchievement = false;
	/// <summary>A mission was completed since the player last looked at the mission list.</summary>
	public bool isExistUnidentifiedAchievement
	{
		get { return _isExistUnidentifiedAchievement; }
	}

	private AchievementEventManager()
	{
	}

	#region Server Data
	/// <summary>The schedule reply: a newer version replaces the schedule.</summary>
	public void UpdateScheduleData(Result_ACHIEVENT_SCHEDULE result)
	{
		if (result.is_update == false)
		{
			return;
		}
		event_time_idx = result.achieve_time_idx;
		AchieveEventScheduleManager.instance.SetData(result.achieve_event);
		UpdateAttendanceMissionState();
	}

	/// <summary>
	/// Missions are kept by event and code, a newer row replacing the older. With
	/// isShowNotification a mission newly completed raises the lobby's unidentified mark.
	/// </summary>
	public void UpdateAchievementEventList(List<AchievementEventInfo> achievementEventList, bool isShowNotification = false, bool isRefreshUI = false)
	{
		foreach (AchievementEventInfo info in achievementEventList)
		{
			int index = _achievements.FindIndex(e => e.event_id == info.event_id && e.eacv_code == info.eacv_code);
			bool wasComplete = index >= 0 && _achievements[index].is_complete;
			if (index >= 0)
			{
				_achievements[index] = info;
			}
			else
			{
				_achievements.Add(info);
			}

			if (isShowNotification && info.is_complete && !wasComplete && !info.is_reward)
			{
				_isExistUnidentifiedAchievement = true;
			}
		}

		if (isRefreshUI)
		{
			UpdateAttendanceMissionState();
		}
	}

	public void UpdateAchievementEventRewardInfo(List<AchievementEventRewardInfo> rewardInfoList)
	{
		foreach (AchievementEventRewardInfo info in rewardInfoList)
		{
			SetAchievementEventRewardInfo(info);
		}
	}

	public void SetAchievementEventRewardInfo(AchievementEventRewardInfo rewardInfo)
	{
		_rewards[rewardInfo.event_id] = new AchievementEventReward(rewardInfo);
		UpdateAttendanceMissionState();
	}

	/// <summary>The player has seen the mission list.</summary>
	public void SetAchievementsIdentified()
	{
		_isExistUnidentifiedAchievement = false;
		UpdateAttendanceMissionState();
	}

	/// <summary>Drops the lord's missions and rewards (at logout); the schedule held stays.</summary>
	public void Clear()
	{
		_achievements.Clear();
		_rewards.Clear();
		_isExistUnidentifiedAchievement = false;
	}

	private void UpdateAttendanceMissionState()
	{
		if (OnUpdateAttendanceMissionState != null)
		{
			OnUpdateAttendanceMissionState();
		}
	}
	#endregion Server Data

	#region Attendance Mission
	/// <summary>
	/// The attendance mission running: of the events the player has a reward state in, the one
	/// started last (it may have ended since). Null when there is none.
	/// </summary>
	public AchieveEventSchedule currentSchedule
	{
		get
		{
			DateTime now = UtilFunc.getServetDatime();
			AchieveEventSchedule current = null;
			foreach (AchieveEventSchedule schedule in AchieveEventScheduleManager.instance.data)
			{
				if (!_rewards.ContainsKey(schedule.eventId) || Convert.ToDateTime(schedule.startDate) > now)
				{
					continue;
				}
				if (current == null || Convert.ToDateTime(schedule.startDate) > Convert.ToDateTime(current.startDate))
				{
					current = schedule;
				}
			}
			return current;
		}
	}

	public int currentScheduleEventId
	{
		get
		{
			AchieveEventSchedule schedule = currentSchedule;
			return schedule != null ? schedule.eventId : -1;
		}
	}

	public AchievementEventReward GetCurrentAchievementEventReward()
	{
		AchievementEventReward reward;
		return _rewards.TryGetValue(currentScheduleEventId, out reward) ? reward : null;
	}

	public AttendanceMissionState currentState
	{
		get
		{
			AchieveEventSchedule schedule = currentSchedule;
			AchievementEventReward reward = GetCurrentAchievementEventReward();
			if (schedule == null || reward == null)
			{
				return AttendanceMissionState.None;
			}
			if (reward.isFinalRewarded)
			{
				return AttendanceMissionState.FinalRewared;
			}
			if (Convert.ToDateTime(schedule.endDate) <= UtilFunc.getServetDatime())
			{
				return AttendanceMissionState.Expired;
			}
			if (Global.IsInvalidValue(reward.rewardChoice))
			{
				return AttendanceMissionState.NoSelectedReward;
			}

			List<AchievementEventInfo> missions = GetAchievementEventList(schedule.eventId);
			if (missions.Count > 0 && missions.TrueForAll(e => e.is_reward))
			{
				return AttendanceMissionState.AllClear;
			}
			if (missions.Exists(e => e.is_complete && !e.is_reward))
			{
				return AttendanceMissionState.ClearAchievementEvent;
			}
			return AttendanceMissionState.Normal;
		}
	}

	/// <summary>The missions of the event (by id) the server has given, in the order they came.</summary>
	public List<AchievementEventInfo> GetAchievementEventList(int eventId)
	{
		return _achievements.FindAll(e => e.event_id == eventId);
	}

	/// <summary>The order (day) of the latest mission the running attendance mission has given; 0 without one.</summary>
	public int GetCurrentLastAchievementOrder()
	{
		int eventId = currentScheduleEventId;
		int lastOrder = 0;
		foreach (AchievementEventInfo info in _achievements)
		{
			if (info.event_id == eventId && info.order > lastOrder)
			{
				lastOrder = info.order;
			}
		}
		return lastOrder;
	}

	/// <summary>
	/// The creature id (table id) the chosen hero reward gives; -1 before a choice.
	/// </summary>
	public int GetCurrentSelectedRewardByType()
	{
		AchievementEventReward reward = GetCurrentAchievementEventReward();
		if (reward == null || Global.IsInvalidValue(reward.rewardChoice))
		{
			return -1;
		}
		PostSlaveReward rewardData = PostSlaveRewardManager.GetDataWithValue(0, reward.rewardChoice);
		return rewardData != null ? DataFunc.ConverHexToDec(rewardData.itemValue01) : -1;
	}
	#endregion Attendance Mission

	#region Activity
	/// <summary>The activity button shows while the player has missions of an activity running now.</summary>
	public bool isShowMainActivityButton()
	{
		return GetRunningActivityMissions().Count > 0;
	}

	/// <summary>A mission of a running activity is complete and its reward waits.</summary>
	public bool isHasReward()
	{
		return GetRunningActivityMissions().Exists(e => e.is_complete && !e.is_reward);
	}

	/// <summary>The missions of the activities (not bingo) running now.</summary>
	public List<AchievementEventInfo> GetRunningActivityMissions()
	{
		DateTime now = UtilFunc.getServetDatime();
		return _achievements.FindAll(e =>
		{
			if (_rewards.ContainsKey(e.event_id))
			{
				return false;
			}
			AchieveEventSchedule schedule = AchieveEventScheduleManager.GetDataWithValue(AchieveEventSchedule.iEventId, e.event_id);
			return schedule != null && schedule.activityType != (int)ActivityType.BINGO
				&& Convert.ToDateTime(schedule.startDate) <= now && Convert.ToDateTime(schedule.endDate) > now;
		});
	}

	/// <summary>The bingo event (by id) is running now.</summary>
	public bool isShowMainBingoButton(int eventId)
	{
		return BingoManager.instance.GetBingoEventSchedule(eventId) != null;
	}
	#endregion Activity
}
