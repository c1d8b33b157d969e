/// <summary>
/// Defence start result that reuses Result_START_GAME without adding fields.
/// </summary>
public class Result_REQ_START_GAME_DEFENCE : Result_START_GAME
{
	
}
