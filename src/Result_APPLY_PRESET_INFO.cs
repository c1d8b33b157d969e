/*
 * Result carrying equipment, runes, the active slot and attack team after a preset is applied.
 */
using System.Collections.Generic;

public class	Result_APPLY_PRESET_INFO : ResultPacket
{
	public List<EquipmentInfo>	equipments = null;
	public List<RuneInfo>		runes = null;
	public short				active_slot = 0;
	public long[]				attack_team = null;
}
