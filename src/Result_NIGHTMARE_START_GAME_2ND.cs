/// <summary>
/// Nightmare second-stage start result that reuses Result_START_GAME_2ND unchanged.
/// </summary>
public class Result_NIGHTMARE_START_GAME_2ND: Result_START_GAME_2ND
{
}
