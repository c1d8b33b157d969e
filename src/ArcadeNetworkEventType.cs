/// <summary>
/// Arcade arena answers sent through EventGenerator.
/// </summary>
public enum ArcadeNetworkEventType
{
	GetMatchingFailed,
	GetWeeklyReward,
	NeedAttackTeamUpdate,
	RegisterArcadeTeamFailed,
	RegisterArcadeTeamSucceeded,
	UpdateArcadeListSucceeded,
}
