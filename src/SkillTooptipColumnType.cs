/// <summary>
/// Byte enum of four tooltip columns numbered 0 to 3; max_parameter, at 4, equals their count.
/// </summary>
public enum SkillTooptipColumnType : byte
{
	effect_chance,
	turn_end,
	precon_value,
	effect_value,
	max_parameter
}
