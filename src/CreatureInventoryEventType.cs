/// <summary>
/// Creature inventory event codes numbered in declared order from UnlockPotential 0, with None last
/// at 21.
/// </summary>
public enum CreatureInventoryEventType
{
	UnlockPotential,
	UpgradePotentialSlot,
	PotentialUpgrade,
	PotentialFailUpgrade,
	PotentialUpgradeRollback,
	PotentialUpgradeSelect,
	ComposeEXP,
	Rebirth,
	ComposeEXPTest,
	OpenFirstSkill,
	OpenSecondSkill,
	OpenThirdSkill,
	OpenAwakeningSkill,
	OpenPassiveSkill,
	OpenLoveC2,
	OpenLoveC3,
	OptainHeroFromGene,
	SkillLevel,
	ExpeditionReward,
	UpdateSoulGearEquip,
	SetFavorite,
	None
}
