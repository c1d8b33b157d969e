/// <summary>
/// Inventory kinds: the team kinds first, then Dimension, Player and Monster.
/// </summary>
public enum InventoryKind
{
	AttackTeam,
	ArcadeAttackTeam,
	PVPTeam,
	PVPDefenseTeam,
	WorldBossTeam,
	Dimension,
	Player,
	Monster
}
