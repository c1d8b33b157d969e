/// <summary>
/// Byte enum running 0 to 37 with gaps: 4, 5, 17 and 21 name nothing, because Compose is set to 6,
/// DimensionSurment to 18 and UseMercenary to 22, and every other member is one above the member
/// before it, so LibraryInTheSky ends at 37.
/// </summary>
public enum TutorialCompletedType : byte
{
	None,
	SetGearEquip,
	Potential,
	ChallengeMission,
	Compose = 6,
	SetPartyAlfredo,
	LordSkillSelect,
	LordSkillMastery,
	Rebirth,
	Expedtion,
	SubStroy,
	UseLordSkillInDungeon,
	StartTutorial,
	SetPartySraca,
	HiredSolider,
	DimensionSurment = 18,
	HonorFight,
	Laboratory,
	UseMercenary = 22,
	ShopFreeGacha,
	GuildFirstOpen,
	EquipmentDivert,
	EquipmentExtract,
	RaidBattleAttackTeam,
	UseGuildSkillInDungeon,
	SoulGearEquipment,
	EquipmentTranscend,
	NeptisTutorial,
	NeptisCompletedTutorial,
	BernaEnterDungeon,
	DefenseStart,
	PlaySecondSeasonMovie,
	TowerOfDawn,
	LibraryInTheSky
}
