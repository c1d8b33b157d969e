/// <summary>
/// The sweep answer of an event tower dungeon; read as any sweep answer.
/// </summary>
public class Result_TOG_SWEEP_GAME : Result_SWEEP
{
}
