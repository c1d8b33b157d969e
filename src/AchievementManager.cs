using System.Collections.Generic;

/// <summary>
/// The player's achievements (daily and permanent, by tab): progress, reached and rewarded marks
/// from the server's lists, the achievement points, and whether the daily ones were reset.
/// </summary>
public class AchievementManager
{
	private static readonly AchievementManager _instance = new AchievementManager();
	public static AchievementManager instance
	{
		get { return _instance; }
	}

	private readonly Dictionary<int, Achievement> _achievements = new Dictionary<int, Achievement>();

	/// <summary>The achievement points the player holds.</summary>
	public int achievementPoint { get; private set; }

	/// <summary>The daily achievements were reset by the server since the list was last read.</summary>
	public bool isDailyAchieveReset;

	private AchievementManager()
	{
	}

	/// <summary>Forgets everything of the last player (a new login).</summary>
	public void Clear()
	{
		_achievements.Clear();
		achievementPoint = 0;
		isDailyAchieveReset = false;
	}

	/// <summary>
	/// The player's state of the achievement of this tab and managed id, made on first use from
	/// its table row; null when the table has no such achievement in that tab.
	/// </summary>
	public Achievement GetAchievement(AchievementType type, int managedAchievementId)
	{
		Achievement achievement = GetAchievement(managedAchievementId);
		return achievement != null && achievement.type == type ? achievement : null;
	}

	private Achievement GetAchievement(int managedAchievementId)
	{
		Achievement achievement;
		if (!_achievements.TryGetValue(managedAchievementId, out achievement))
		{
			AchieveData data = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
			if (data == null)
			{
				return null;
			}
			achievement = new Achievement(data);
			_achievements.Add(managedAchievementId, achievement);
		}
		return achievement;
	}

	/// <summary>
	/// The achievement is reached: its reward waits. Gives the notice to show the player, or null
	/// when the achievement is unknown or was already reached.
	/// </summary>
	public SystemNotification SetAchievementToSubjected(int managedAchievementId)
	{
		Achievement achievement = GetAchievement(managedAchievementId);
		if (achievement == null || achievement.isSubjected)
		{
			return null;
		}
		achievement.isSubjected = true;

		int tab = (int)achievement.type;
		UIText tabTitle = tab >= 1 && tab <= 5 ? (UIText)((int)UIText.AchievementDaily + tab - 1) : UIText.AchievementMisc;
		return new SystemNotification(StringTableManager.GetString(UIText.AchievementPoint), StringTableManager.GetString(tabTitle), SystemNotificationIcon.Achievement);
	}

	/// <summary>The achievement's reward was taken; rewardPoint more achievement points with it.</summary>
	public void SetAchievementRewarded(int managedAchievementId, int rewardPoint)
	{
		Achievement achievement = GetAchievement(managedAchievementId);
		if (achievement != null)
		{
			achievement.isSubjected = true;
			achievement.isRewarded = true;
		}
		achievementPoint += rewardPoint;
	}

	/// <summary>rewardPoint more achievement points (the rewards taken all at once).</summary>
	public void UpdateAchievementPoint(int rewardPoint)
	{
		achievementPoint += rewardPoint;
	}

	/// <summary>The daily list: the points held and each daily achievement's progress and marks.</summary>
	public void UpdateAchievements(int point, IEnumerable<AchieveList> achieveList)
	{
		achievementPoint = point;
		isDailyAchieveReset = false;
		if (achieveList == null)
		{
			return;
		}
		foreach (AchieveList row in achieveList)
		{
			Achievement achievement = GetAchievement(DataFunc.ConvertHexU32(row.acv_daily_code));
			if (achievement == null)
			{
				continue;
			}
			achievement.UpdateSubjectedConditionCount(row.daily_count);
			achievement.isSubjected = row.is_achieve;
			achievement.isRewarded = row.is_reward;
		}
	}

	/// <summary>
	/// The permanent list of a tab: the points held, the achievements in progress (with their
	/// progress and whether reached) and the codes of those completed (reward taken).
	/// </summary>
	public void UpdatePermanentAchievements(int point, List<AchievePermanentList> ingList, List<string> completionList)
	{
		achievementPoint = point;
		if (ingList != null)
		{
			foreach (AchievePermanentList row in ingList)
			{
				Achievement achievement = GetAchievement(DataFunc.ConvertHexU32(row.acv_permanent_code));
				if (achievement == null)
				{
					continue;
				}
				achievement.UpdateSubjectedConditionCount(row.permanent_count);
				achievement.isSubjected = row.is_achieve;
				achievement.isRewarded = false;
			}
		}
		if (completionList != null)
		{
			foreach (string code in completionList)
			{
				Achievement achievement = GetAchievement(DataFunc.ConvertHexU32(code));
				if (achievement != null)
				{
					achievement.isSubjected = true;
					achievement.isRewarded = true;
				}
			}
		}
	}

	/// <summary>At lobby entry, asks the server to judge the account's lifelong achievements.</summary>
	public void CheckAchievePermanentAccount()
	{
		NetworkManager.instance.SendReqAchievePermanentAccount();
	}
}
