/// <summary>
/// HUD text kinds for damage, critical, heal, dodge, coop and mana variants, and debuff reports.
/// </summary>
public enum HudTextType
{
	Damage,
	Critical,
	Heal,
	Dodge,
	CoopDamage,
	CoopCritical,
	CoopIntimacyDamage,
	CoopIntimacyCritical,
	LoseMana,
	RecoverMana,
	ReportDebuff
}
