/// <summary>
/// Infinity start result that reuses all Result_START_GAME fields without additions.
/// </summary>
public class Result_INFINITY_START_GAME: Result_START_GAME
{
}
