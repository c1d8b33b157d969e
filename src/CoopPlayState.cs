/// <summary>
/// Byte-backed play sides with None set to 255, leaving Offence 0 and Defence 1.
/// </summary>
public enum CoopPlayType : byte
{
	None = 255,
	Offence = 0,
	Defence
}
public enum CoopPlayStateType : byte
{
	None,
	Offence,
	Defence,
	Finished
}
