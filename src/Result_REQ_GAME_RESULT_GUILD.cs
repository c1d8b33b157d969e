/// <summary>
/// Guild game result that inherits the Result_GAME_RESULT fields and adds none.
/// </summary>
public class Result_REQ_GAME_RESULT_GUILD : Result_GAME_RESULT
{
}
