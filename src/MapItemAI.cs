/// <summary>
/// Passes start-of-game and execution straight to the default AI.
/// </summary>
public class MapItemAI : DefaultAI
{
	public MapItemAI(Character owner):base(owner)
	{
	}
	
	public override void StartGame()
	{
		base.StartGame();
	}
	
	public override void Execute()
	{
		base.Execute();
	}
}
