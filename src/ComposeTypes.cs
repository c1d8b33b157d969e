/// <summary>
/// Composition kinds, numbered from CreaturePotentialUpgrade at 0 upward in declared order, so each
/// member's value is its position; None stays last at 29, and any new kind inserted before it
/// shifts every value behind it.
/// </summary>
public enum ComposeTypes
{
	CreaturePotentialUpgrade,
	CreatureEXP,
	CreatureRebirth,
	EquipmentGradeUP,
	EquipmentSmelt,
	EquipmentOptionChange,
	RuneGradeUP,
	RuneSmelt,
	RuneOptionChange,
	ExpeditionLevelUp,
	OptainCreature,
	PVPLeftFirstAttack,
	PVPLeftFirstAttack2,
	PVPRightFirstAttack,
	PVPRightFirstAttack2,
	SkillLevelUp,
	HiddenDungeon,
	EquipmentDisAssembly,
	RuneDisAssembly,
	CoocooBoxOpen,
	EquipAssembleStone,
	EquipDivertLeft,
	EquipDivertRight,
	EquipDivertResult,
	EquipTranscend,
	SoulGearSummon,
	SoulGearSummonForMark,
	CreatureAwakening,
	CreatureLimitBreak,
	None
}
