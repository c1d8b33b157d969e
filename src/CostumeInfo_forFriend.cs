/// <summary>
/// A costume of another player: the costume with the code of the hero that wears it.
/// </summary>
public class CostumeInfo_forFriend : CostumeInfo
{
	public string crs_code;
}
