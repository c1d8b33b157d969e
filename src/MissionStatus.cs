/// <summary>
/// 0 is a mission not yet decided (None, Unconfirmed, Handling); a mission counts as completed once it leaves 0.
/// </summary>
public enum MissionStatus
{
	None = 0,
	Unconfirmed = 0,
	Handling = 0,
	Standby = 1,
	Progress = 2,
	Succeeded = 3,
	Failed = 4
}
