/// <summary>
/// The player's state of one achievement: its table row, the progress toward its condition,
/// whether it is reached (reward waiting) and whether its reward was taken.
/// </summary>
public class Achievement
{
	public AchieveData data { get; private set; }
	public int conditionCount { get; private set; }
	public bool isSubjected;
	public bool isRewarded;

	public Achievement(AchieveData data)
	{
		this.data = data;
	}

	public int managedAchievementId
	{
		get { return data.achieveNumber; }
	}

	public AchievementType type
	{
		get { return (AchievementType)data.achieveTap; }
	}

	/// <summary>The progress toward the condition as the server counts it.</summary>
	public void UpdateSubjectedConditionCount(int count)
	{
		conditionCount = count;
	}
}
