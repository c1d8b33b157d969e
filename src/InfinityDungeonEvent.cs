/// <summary>
/// Events of the infinity dungeon sent through EventGenerator.
/// </summary>
public enum InfinityDungeonEvent
{
	EnterInfinityDungeonRegion,
	EnterPreventByNotUpdate,
	RankingRequest,
	ReceiveMyRank,
	UpdateClearList,
	UpdateInifnityData,
	UpdateScheduleData,
}
