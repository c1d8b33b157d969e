/// <summary>
/// Byte enum: Unknown at 0 is what a zeroed field holds, the named causes run 1 to 19 in
/// declaration order, and Cheat sits apart at 255, the byte maximum.
/// </summary>
public enum StatChangeCauseKind : byte
{
	Unknown,
	StartGame,
	RestoreGame,
	ContinueDB,
	SkillCastCost,
	SkillCast,
	TakeCastenSkill,
	StatusEffect,
	TakeLordSkill,
	MovingTypeOnTile,
	AutoRegen,
	PotentialWithInCreature,
	PotentialWithInEquip,
	OrgCharacterTagIn,
	Reraise,
	DimensionBreak,
	Environment,
	SkillPayment,
	StartBattle,
	StatRegenerate,
	Cheat = byte.MaxValue
}
