/// <summary>
/// How many immunity columns a power monster's data may name.
/// </summary>
public enum AbnormalityEffect
{
	EffectImmuneNum = 10
}
