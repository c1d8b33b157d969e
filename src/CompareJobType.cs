/// <summary>
/// Byte-backed comparison where Lose is 1 and Win 3, unlike CombatPowerSignType's order.
/// </summary>
public enum CompareJobType : byte
{
	None,
	Lose,
	Equal,
	Win
}
