/// <summary>
/// Indexes a template's clip names; Skill1..Skill3, Event1..Event6 and Frenzy run in blocks that VfxInfo counts from.
/// </summary>
public enum AnimationType : byte
{
	Idle,
	Stand,
	Move,
	Skill0,
	Skill1,
	Skill2,
	Skill3,
	Hit0,
	Hit1,
	Appeal,
	Pose0,
	CC,
	PassiveCast0,
	Frenzy,
	Event1,
	Event2,
	Event3,
	Event4,
	Event5,
	Event6,
	None
}
