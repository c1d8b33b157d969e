/// <summary>
/// Game message kinds for an occupation by the player or by the opponent.
/// </summary>
public enum GameMessageType
{
	OccupationByPlayer,
	OccupationByOpponent
}
