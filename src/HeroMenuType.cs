/// <summary>
/// Sub menus of the hero info menu; None opens it on its first page.
/// </summary>
public enum HeroMenuType
{
	None,
	DetailStat,
	Potential,
}
