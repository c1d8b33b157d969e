/// <summary>
/// Twelve skill-trigger timings, numbered from 0; StartTurn is the default.
/// </summary>
public enum CastOtherSkillTiming
{
	StartTurn,
	BeforeDeath,
	KillEnemy,
	SkillHitToEnermy,
	SkillHitToAlly,
	SkillHitToAnyone,
	ReadyAction,
	BeforeDeathNoAni,
	AllyIsKilled,
	SkillHitCiritical,
	SkillHitToEnermyAndAlly,
	HitByEnemy
}
