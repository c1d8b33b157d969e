/// <summary>
/// Nightmare game result identical to Result_GAME_RESULT, adding no fields.
/// </summary>
public class Result_NIGHTMARE_RESULT_GAME : Result_GAME_RESULT
{

}
