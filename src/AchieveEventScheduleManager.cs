using System.Collections.Generic;

/// <summary>
/// The achievement event schedule the server sent last (GET_ACHIEVENT_SCHEDULE), looked up like
/// a data table.
/// </summary>
public class AchieveEventScheduleManager
{
	private static readonly AchieveEventScheduleManager _instance = new AchieveEventScheduleManager();
	public static AchieveEventScheduleManager instance
	{
		get { return _instance; }
	}

	private readonly List<AchieveEventSchedule> _data = new List<AchieveEventSchedule>();
	public List<AchieveEventSchedule> data
	{
		get { return _data; }
	}

	private AchieveEventScheduleManager()
	{
	}

	/// <summary>The schedule is replaced whole.</summary>
	public void SetData(List<AchieveEventScheduleInfo> infos)
	{
		_data.Clear();
		if (infos == null)
		{
			return;
		}
		foreach (AchieveEventScheduleInfo info in infos)
		{
			_data.Add(new AchieveEventSchedule(info));
		}
	}

	/// <summary>The first schedule whose field (AchieveEventSchedule.i…) reads as value, or null.</summary>
	public static AchieveEventSchedule GetDataWithValue(int fieldNo, object value)
	{
		foreach (AchieveEventSchedule schedule in instance.data)
		{
			object currentValue = schedule.GetValueAtIndex(fieldNo);
			if (currentValue != null && currentValue.ToString() == value.ToString())
			{
				return schedule;
			}
		}
		return null;
	}

	/// <summary>The reward table id of a choice slot (0 to 2); -1 without a schedule or slot.</summary>
	public static int GetRewardId(AchieveEventSchedule schedule, int index)
	{
		if (schedule == null)
		{
			return -1;
		}
		switch (index)
		{
			case 0: return schedule.rewardChoice1;
			case 1: return schedule.rewardChoice2;
			case 2: return schedule.rewardChoice3;
			default: return -1;
		}
	}
}
