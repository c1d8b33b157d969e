/// <summary>
/// Saved by number in the sort settings.
/// </summary>
public enum InventoryCreatureSortType
{
	None,
	Level,
	Grade,
	Power,
	Name,
	Time,
	DataId,
	Favorite,
	JobType,
	JobRock,
	JobScissor,
	JobPaper,
	AttackTeam,
	MainMonsterMenu,
	PairCombatPower,
	PairGradeSum,
	PairJobType
}
