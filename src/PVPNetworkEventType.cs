/// <summary>
/// Twenty outcomes in Succeeded/Failed pairs, so each Succeeded value is even and each Failed value
/// is odd.
/// </summary>
public enum PVPNetworkEventType
{
	GetMyRankingInfoSucceeded,
	GetMyRankingInfoFailed,
	UpdatePVPStaminaSucceeded,
	UpdatePVPStaminaFailed,
	RegisterPVPTeamSucceeded,
	RegisterPVPTeamFailed,
	GetMatchingSucceeded,
	GetMatchingFailed,
	GetRankingSucceeded,
	GetRankingFailed,
	ChargePVPStaminaSucceeded,
	ChargePVPStaminaFailed,
	GetBattleHistorySucceeded,
	GetBattleHistoryFailed,
	GetMyRewardValidationSucceeded,
	GetMyRewardValidationFailed,
	GetMyRewardSucceeded,
	GetMyRewardFailed,
	RegisterPVPDefenseTeamSucceeded,
	RegisterPVPDefenseTeamFailed
}
