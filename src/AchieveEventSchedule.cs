/// <summary>
/// A scheduled achievement event (attendance mission, bingo…): period, rewards to choose from
/// (reward table ids) and the guiding NPC's name string and illustration.
/// </summary>
public class AchieveEventSchedule
{
	/// <summary>
	/// The field numbers GetValueAtIndex switches on, one per property, from 0 to 8.
	/// </summary>
	public const byte iEventId = 0;
	public const byte iActivityType = 1;
	public const byte iStartDate = 2;
	public const byte iEndDate = 3;
	public const byte iRewardChoice1 = 4;
	public const byte iRewardChoice2 = 5;
	public const byte iRewardChoice3 = 6;
	public const byte iNpcName = 7;
	public const byte iNpcIllust = 8;

	/// <summary>
	/// Only the constructor sets these, copying them from an AchieveEventScheduleInfo, so a
	/// schedule does not change after it is made.
	/// </summary>
	public int eventId			{ get; private set; }
	public int activityType		{ get; private set; }
	/// <summary>
	/// The dates are kept as the strings received, and nothing here parses them.
	/// </summary>
	public string startDate		{ get; private set; }
	public string endDate		{ get; private set; }
	public int rewardChoice1	{ get; private set; }
	public int rewardChoice2	{ get; private set; }
	public int rewardChoice3	{ get; private set; }
	public int npcName			{ get; private set; }
	public string npcIllust		{ get; private set; }

	public AchieveEventSchedule(AchieveEventScheduleInfo info)
	{
		eventId = info.event_id;
		activityType = info.activity_type;
		startDate = info.start_date;
		endDate = info.end_date;
		rewardChoice1 = info.reward_choice1;
		rewardChoice2 = info.reward_choice2;
		rewardChoice3 = info.reward_choice3;
		npcName = info.npc_name;
		npcIllust = info.npc_illust;
	}

	/// <summary>
	/// Returns the property for a field number, with the int fields boxed as object. Any number
	/// outside 0 to 8, such as 9 or -1, returns null.
	/// </summary>
	public object GetValueAtIndex(int fieldNo)
	{
		switch (fieldNo)
		{
			case iEventId:			return eventId;
			case iActivityType:		return activityType;
			case iStartDate:		return startDate;
			case iEndDate:			return endDate;
			case iRewardChoice1:	return rewardChoice1;
			case iRewardChoice2:	return rewardChoice2;
			case iRewardChoice3:	return rewardChoice3;
			case iNpcName:			return npcName;
			case iNpcIllust:		return npcIllust;
			default:				return null;
		}
	}
}
