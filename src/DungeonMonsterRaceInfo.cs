/// <summary>
/// Pairs a monster's data and creature data with a count.
/// </summary>
public class DungeonMonsterRaceInfo
{
    public MonsterData monsterData;
    public CreatureData creatureData;
    public int count;
}
