/// <summary>
/// The gene items (item codes) that the laboratory marks as newly obtained.
/// </summary>
public enum GeneType
{
	Battle = 0x30001,
	CreatureSkillLevel = 0x30002,
}
