/// <summary>
/// Depth layers a tutorial event button is raised to.
/// </summary>
public enum TutorialDepth
{
	MessageBox,
}
