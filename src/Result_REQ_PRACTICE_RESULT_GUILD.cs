/// <summary>
/// Practice result that reuses the guild game result shape unchanged.
/// </summary>
public class Result_REQ_PRACTICE_RESULT_GUILD : Result_REQ_GAME_RESULT_GUILD
{

}
