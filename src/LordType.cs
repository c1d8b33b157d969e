/// <summary>
/// Whose side a creature's data belongs to (the camp of a lord, 1 or 2, or where the data came
/// from). NONE is a second name of None, the default.
/// </summary>
public enum LordType
{
	None = 0,
	NONE = None,
	Mine = 1,
	OPPONNENT = 2,
	Lord,
	User,
	PlayerLocal,
	Friend,
	Hired,
	Mercenary,
	EnemySoldier,
	Monster,
	NightmareNPCPlayer,
}
