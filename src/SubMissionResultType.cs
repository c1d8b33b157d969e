/// <summary>
/// Byte enum with Success at 0 and Fail at 1, so a zeroed field reads Success.
/// </summary>
public enum SubMissionResultType : byte
{
	Success,
	Fail
}
