/// <summary>
/// Byte-backed combat power comparison: None 0, Equal 1, Win 2, Lose 3.
/// </summary>
public enum CombatPowerSignType : byte
{
	None,
	Equal,
	Win,
	Lose
}
