/// <summary>
/// Three values: ComposeMenu 0, CombatPowerPlus 1, CombatPowerMinus 2.
/// </summary>
public enum StatRiseType
{
	ComposeMenu,
	CombatPowerPlus,
	CombatPowerMinus
}
