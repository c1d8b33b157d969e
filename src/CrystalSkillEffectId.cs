/// <summary>
/// Effect ids count up by one from APUpRate's fixed starting value.
/// </summary>
public enum CrystalSkillEffectId
{
	APUpRate = 1048577,
	APUpRate2,
	DamageTakenDownRate,
	DGRUpConst,
	MoveUp,
	GhostWalk,
	RecoverManaByRate,
	HealDependsOnMaxHp
}
