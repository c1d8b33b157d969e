/// <summary>
/// Practice start result that reuses the Result_REQ_START_GAME_GUILD fields unchanged.
/// </summary>
public class Result_REQ_PRACTICE_START_GUILD : Result_REQ_START_GAME_GUILD
{
    
}
