/*
 * Serializable popup data sources, with None at -1 and PVPAttackTeam through WorldBossPreset at 0
 * to 5.
 */
using System;

[Serializable]
public enum EquipmentViewPopupDataType
{
	None = -1,
	PVPAttackTeam,
	PVPDefenseTeam,
	GuildRaidMercanery,
	MyMercanery,
	Preset,
	WorldBossPreset
}
