/// <summary>
/// Byte enum with 14 kinds numbered 0 to 13; None is 255, the byte maximum, not 0, so a zeroed
/// field reads Player.
/// </summary>
public enum StageObjectType : byte
{
	Player,
	Monster,
	Npc,
	MapObject,
	MapItem,
	SummondPlayer,
	LordCharacter,
	TutorialPlayer,
	NpcPlayer,
	NpcLordCharacter,
	PVPMonster,
	GuildLorder,
	NightmareNPCPlayer,
	CrystalSkillPlayer,
	None = byte.MaxValue
}
