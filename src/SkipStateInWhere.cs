/// <summary>
/// Byte enum with None at 0, then InBattle at 1 and InUI at 2.
/// </summary>
public enum SkipStateInWhere : byte
{
	None,
	InBattle,
	InUI
}
