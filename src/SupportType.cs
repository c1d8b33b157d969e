/// <summary>
/// Byte enum with gaps: None 0, RecoveryMp 1, RemoveDebuff 5, Heal 10, Other 11.
/// </summary>
public enum SupportType : byte
{
	None,
	RecoveryMp,
	RemoveDebuff = 5,
	Heal = 10,
	Other = 11
}
