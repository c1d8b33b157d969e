/*
 * Holds the settings for one spawn: where and when a creature teleports in, its spawn tile, id,
 * type, facing, count, AI state, bonus levels and raid AI. All of these fields are public. Only
 * the spawn type is private, and it is set by the constructor or ChangeSpawnType and read through
 * spawnType.
 */
using UnityEngine;


[SerializeField]
public class SpawnContainerAdditionalData
{
    [SerializeField]
    public GameMapTile teleportTile = null;
    [SerializeField]
    public byte teleportInTurn = 0;

    [SerializeField]
    public GameMapTile spawntile = null;
    [SerializeField]
    public int creatureId = 0;

    [SerializeField]
    public DirectionType direction;
    [SerializeField]
    public StageObjectType creaturetype;
    [SerializeField]
    public string parentTagName;
    [SerializeField]
    public int createCreatureCount;
    [SerializeField]
    public AIStateTypeData aIStateDataType = new AIStateTypeData();
    [SerializeField]
    public int creatureBonusLevel = 0;
    [SerializeField]
    public int creatureBonusSkillLevel = 0;
    [SerializeField]
    public bool HasActivationDamage = false;

    [SerializeField]
    public GuildRaidActionAI[] raidAIData = null;

    public static readonly int maxcreatureCount = 3;

    /// <summary>
    /// There is no parameterless constructor, so every instance starts with the SpawnType that was
    /// passed in.
    /// </summary>
    private SpawnType _spawnType = SpawnType.None;
    public SpawnContainerAdditionalData(SpawnType setSpawnType)
    {
        _spawnType = setSpawnType;
    }

    public void ChangeSpawnType(SpawnType setSpawnType)
    {
        this._spawnType = setSpawnType;
    }

    public SpawnType spawnType
    {
        get
        {
            return _spawnType;
        }
    }
}
