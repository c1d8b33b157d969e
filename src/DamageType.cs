/// <summary>
/// Byte-backed damage sources; MaxNum (8) follows the eight kinds, Normal through
/// DamageOnDeepwaterTile.
/// </summary>
public enum DamageType : byte
{
	Normal,
	Dot,
	DamageOnGlacierTile,
	DamageOnThornbushTile,
	DamageOnLavaTile,
	DamageOnPoisonTile,
	DamageOnSuddenDeathTile,
	DamageOnDeepwaterTile,
	MaxNum
}
