/// <summary>
/// A rune of another player: the rune with the code of the hero that wears it.
/// </summary>
public class RuneInfo_forFriend : RuneInfo
{
	public string crs_code;
}
