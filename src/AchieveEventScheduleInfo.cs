/// <summary>
/// One achievement event as the schedule reply lists it: its id and kind of activity, the period
/// (date strings), the rewards to choose from and the NPC that guides it.
/// </summary>
public class AchieveEventScheduleInfo
{
	public int event_id;
	public int activity_type;
	public string start_date;
	public string end_date;
	public int reward_choice1;
	public int reward_choice2;
	public int reward_choice3;
	public int npc_name;
	public string npc_illust;
}
