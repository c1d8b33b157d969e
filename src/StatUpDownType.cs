/// <summary>
/// Up 0, Stay 1, Down 2, None 3; a zeroed field reads Up, not None.
/// </summary>
public enum StatUpDownType
{
	Up,
	Stay,
	Down,
	None
}
