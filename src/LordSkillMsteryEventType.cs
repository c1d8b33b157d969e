/// <summary>
/// Lord skill mastery events: Init, Learn, Apply and Cancel.
/// </summary>
public enum LordSkillMsteryEventType
{
	Init,
	Learn,
	Apply,
	Cancel
}
