/// <summary>
/// Defence game result that reuses all Result_GAME_RESULT fields.
/// </summary>
public class Result_REQ_RESULT_GAME_DEFENCE : Result_GAME_RESULT
{	
}
