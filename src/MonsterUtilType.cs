/// <summary>
/// Implicit numbering restarts after none = -1, so RebirthMaterial is 0 and SpecificTakeEXP is 6.
/// </summary>
public enum MonsterUtilType
{
	none = -1,
	RebirthMaterial,
	TakeEXP,
	Normal,
	Reserved,
	DevilSoul,
	RebirthMaterialAndNormal,
	SpecificTakeEXP
}
