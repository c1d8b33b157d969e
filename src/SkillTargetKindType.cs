/// <summary>
/// Byte enum with Attack at 0 and Cast at 1; Max, at 2, equals the number of kinds declared before
/// it.
/// </summary>
public enum SkillTargetKindType : byte
{
	Attack,
	Cast,
	Max
}
