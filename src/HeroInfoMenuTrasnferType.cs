/// <summary>
/// Where the hero info menu returns to.
/// </summary>
public enum HeroInfoMenuTrasnferType
{
	HeroInfoMenuToAttendanceMissionHeroSelect,
	HeroInfoMenuToCretureInventory,
	HeroInfoMenuToLobby,
}
