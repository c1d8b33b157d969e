/// <summary>
/// Byte enum: None 0, Succeed 1, Failed 2.
/// </summary>
public enum SubMissionJudge : byte
{
	None,
	Succeed,
	Failed
}
