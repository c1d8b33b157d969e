/// <summary>
/// Byte enum without gaps: None 0, thirty-five entries at 1 to 35, MAX at 36. Values differ from
/// TutorialCompletedType: SetPartyAlfredo is 7 in both, but SubStroy is 9 here and 12 there.
/// </summary>
public enum TutorialFileList : byte
{
	None,
	StartGameTutorial,
	Setequipgear,
	Selectlordskill,
	Heroexpcompose,
	Heropotentionupgrade,
	LordMasteryUpgrade,
	SetPartyAlfredo,
	SetPartySraca,
	SubStroy,
	UseLordSkill,
	HiredSoldier,
	ChallengeMission,
	UseMercenary,
	ShopEquipGacha,
	NewExpedition,
	GuildOpenMenu,
	EquipDivert,
	EquipExtract,
	RaidAttackTeam,
	RaidGuildSkill,
	SoulGearEquipment,
	EquipTranscend,
	Laboratory,
	Expedition,
	NeptisTutorial,
	NeptisCompletedTutorial,
	BernaEnterDungeon,
	SetEquipgearEntry,
	DefenseStart,
	HeroSkillUP,
	HellFireSkillUP,
	Rebirth,
	Towerofdawn,
	LibraryintheSky,
	CrystalSkill,
	MAX
}
