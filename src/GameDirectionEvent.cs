/// <summary>
/// Battle direction events sent through EventGenerator.
/// </summary>
public enum GameDirectionEvent
{
	Finish,
}
