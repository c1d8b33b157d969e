/// <summary>
/// Panel depths a tutorial event button is raised to (TutorialEventButton.SetEventGameObject's
/// panelDepth); the message box layer is the top one the tutorial overlay uses.
/// </summary>
public static class TutorialDepth
{
	public const int MessageBox = 9975;
}
