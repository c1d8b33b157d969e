/// <summary>
/// Guide steps of an achievement event guide; Strings shows a text, the others open a window.
/// </summary>
public enum GuideProcessType
{
	Strings,
	HeroSelectPopup,
	MissionPopup,
}
