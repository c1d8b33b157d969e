/// <summary>
/// Holds the permanent_achieve flag and the acv_permanent_code string, with no logic.
/// </summary>
public class PermanentAchieve
{
	public bool permanent_achieve;
	public string acv_permanent_code;
}
