/// <summary>
/// Turn query points: ReadyGame, RoundStart and RoundEnd, then a Start and End pair for each camp.
/// </summary>
public enum GameTurnQueryType
{
	ReadyGame,
	RoundStart,
	RoundEnd,
	PlayerCampStart,
	PlayerCampEnd,
	OpponentCampStart,
	OpponentCampEnd,
	NpcCampStart,
	NpcCampEnd,
	SystemCampStart,
	SystemCampEnd
}
