/// <summary>
/// Network results come in succeeded and failed pairs, each success even-numbered;
/// RespEnterDungeonList is 8.
/// </summary>
public enum DimensionBreakNetworkEventType
{
	StartDimensionBreakSucceeded,
	StartDimensionBreakFailed,
	RematchingCurrentStageSucceeded,
	RematchingCurrentStageFailed,
	ChangeDimensionTeamSucceeded,
	ChangeDimensionTeamFailed,
	UpdateDimensionStaminaSucceeded,
	UpdateDimensionStaminaFailed,
	RespEnterDungeonList
}
