/// <summary>
/// Values are explicit and not contiguous, so any ordering comparison follows the numbers shown:
/// PowerMonster is 0x32 = 50, BossMonster 0x64 = 100, ChallengeMonster 0xc8 = 200 and
/// PowerChallengeMonster 0xd2 = 210. PVP = 220 sits between those and ChallengeBossMonster = 230,
/// and None is -1.
/// </summary>
public enum MonsterType
{
	None = -1,
	NormalMonster = 1,
	StrengthNormalMonster = 2,
	PowerMonster = 0x32,
	DropBossMonster = 0x50,
	NormalBossMonster = 0x5a,
	BossMonster = 0x64,
	CooBoxMonster = 0x65,
	DefenseAttackTagMonster = 0x6e,
	DefenseMovingAttackTagMonster = 0x6f,
	DefenseMovingAttackOppositeMonster = 0x70,
	DefenseAttackWithTagMonster = 0x71,
	DefenseAttackTagBossMonster = 0x78,
	DefenseMovingAttackTagBossMonster = 0x79,
	DefenseMovingAttackOppositeBossMonster = 0x7a,
	DefenseNormalBossMonster = 0x7b,
	DefenseAttackWithTagBossMonastger = 0x7c,
	ChallengeMonster = 0xc8,
	PowerChallengeMonster = 0xd2,
	PVP = 220,
	ChallengeBossMonster = 230,
	InfinityMonster = 240,
	InfinityPowerMonster = 250,
	InfinityBossMonster = 260,
	RaidMonster = 270,
	RaidPowerMonster = 280,
	RaidBossMonster = 290,
	WorldBossRaidMonster = 300,
	WorldBossRaidPowerMonster = 310,
	WorldBossRaidBossMonster = 320
}
