/// <summary>
/// The default is SUCCESS at 0; NONE is 2, not the zero value.
/// </summary>
public enum CHALLENGEQUEST : byte
{
	SUCCESS,
	FAIL,
	NONE,
}
