/// <summary>
/// Second-stage infinity start result that inherits the Result_START_GAME_2ND fields unchanged.
/// </summary>
public class Result_INFINITY_START_GAME_2ND: Result_START_GAME_2ND
{
	
}
