/// <summary>
/// Six container kinds, Buff at 0 through All at 5, numbered in declaration order.
/// </summary>
public enum StatusEffectContainerType
{
	Buff,
	Debuff,
	Passive,
	ByTile,
	BuffAndDebuff,
	All
}
