/// <summary>
/// Caster is 0 and the default; Taget is 1.
/// </summary>
public enum CenterAttackType : byte
{
	Caster,
	Taget
}
