/// <summary>
/// The lock reply returns only the single affected equipment entry.
/// </summary>
public class Result_EQUIPMENT_LOCK: ResultPacket
{
	public EquipmentInfo equipment = null; // 잠긴 장비
}
