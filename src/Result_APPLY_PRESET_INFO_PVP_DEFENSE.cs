/*
 * Result with equipment, runes, PvP defense team values and nested lists of hired soldier
 * equipment for the defense decks.
 */
using System.Collections.Generic;

public class Result_APPLY_PRESET_INFO_PVP_DEFENSE : ResultPacket
{
	public List<EquipmentInfo>							equipments = null;
	public List<RuneInfo>								runes = null;
	public long[]										pvp_defense_teams = null;
	public List<List<HiredSoldierEquip>>				pvp_defense_team_decks = null;
}
