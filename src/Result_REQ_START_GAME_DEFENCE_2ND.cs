/// <summary>
/// Second-stage defence start result that reuses Result_START_GAME_2ND unchanged.
/// </summary>
public class Result_REQ_START_GAME_DEFENCE_2ND : Result_START_GAME_2ND
{
}
