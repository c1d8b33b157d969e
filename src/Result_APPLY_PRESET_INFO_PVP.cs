/*
 * PvP preset result with equipment, runes, a first-time flag and the PvP attack team.
 */
using System.Collections.Generic;

public class	Result_APPLY_PRESET_INFO_PVP : ResultPacket
{
	public List<EquipmentInfo>	equipments = null;
	public List<RuneInfo>		runes = null;
	public bool 				is_first = false;
	public long[]				pvp_attack_team = null;
}
