/// <summary>
/// The stats of a monster. The monster's row (level, hp and ap rates, its own stats) reaches the
/// stat calculations through the monster's creature data container, so the container works as
/// every character's does; monsterData names the row the monster was made from.
/// </summary>
public class MonsterStatContainer : StatContainer
{
	public MonsterStatContainer(Monster owner, MonsterData monsterData) : base(owner)
	{
	}
}
