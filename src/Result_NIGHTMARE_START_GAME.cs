/// <summary>
/// Nightmare start result identical to Result_START_GAME, adding no fields.
/// </summary>
public class Result_NIGHTMARE_START_GAME : Result_START_GAME
{

}
