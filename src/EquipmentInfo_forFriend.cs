/// <summary>
/// An equipment of another player: the equipment with the code of the hero that wears it.
/// </summary>
public class EquipmentInfo_forFriend : EquipmentInfo
{
	public string crs_code;
}
