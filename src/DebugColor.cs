/// <summary>
/// Int-backed debug colours numbered red 0 through clear 5.
/// </summary>
public enum DebugColor : int
{
	red,
	green,
	blue,
	yellow,
	magenta,
	clear
}
