using UnityEngine;

/// <summary>
/// A row of the achievement event guide table: one step of an event's guide, in order. A valid
/// stringId makes it a line of NPC dialogue (string table id written in hex digits); otherwise
/// guideNum is the GuideProcessType of the step.
/// </summary>
[System.Serializable]
public class AchievEventGuide
{
	[SerializeField]
	private int _eventId;
	[SerializeField]
	private int _order;
	[SerializeField]
	private int _stringId;
	[SerializeField]
	private int _guideNum;

	public int eventId		{ get { return _eventId; } }
	public int order		{ get { return _order; } }
	public int stringId		{ get { return _stringId; } }
	public int guideNum		{ get { return _guideNum; } }
}
