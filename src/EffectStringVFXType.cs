/// <summary>
/// Byte-backed VFX kinds take values 0 through 11, while None sits at 255.
/// </summary>
public enum EffectStringVFXType : byte
{
	KnockDown,
	DotDamage,
	DrainHp,
	DrainByTarget,
	ReflectionDamage,
	CriticalDamageUp,
	DamageDependsOnMaxHp,
	RecoveryHp,
	ReportHeight,
	ReportJobType,
	Dodge,
	Ignore,
	None = byte.MaxValue
}
