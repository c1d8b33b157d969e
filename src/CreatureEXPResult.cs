/*
 * Holds a before-and-after snapshot of one creature experience operation, so other code can read
 * it back afterwards. SetPostBaseCreature stores the exp and level the creature had before the
 * operation. SetCurrentBaseCreature stores the creature reference together with its new exp and
 * level. AddMaterialCreature appends consumed monsters that it looks up by instance ID. Clear
 * resets everything to defaults between operations, because the container keeps one shared
 * instance of this class.
 */
using System.Collections.Generic;

public class CreatureEXPResult : ItemTransformResult
{
#region 변수
    private ResultType _resultType = default(ResultType);
    
    private InventoryCreatureData _baseCreature = null;
    private List<InventoryMonsterData> _materialCreatures = new List<InventoryMonsterData>();

    private int _costGold = 0;
    private int _pastEXP = 0;
    private int _currentEXP = 0;
    private int _pastLevel = 0;
    private int _currentLevel = 0;
    
#endregion

#region 프러퍼티

    public ResultType resultType
    {
        get { return _resultType; }
        set { _resultType = value; }
    }

    public InventoryCreatureData baseCreature
    {
        get { return _baseCreature; }
        private set { _baseCreature = value; }
    }

    public List<InventoryMonsterData> materialCreatures
    {
        get { return _materialCreatures; }
    }

    public int costGold
    {
        get { return _costGold; }
        set { _costGold = value; }
    }

    public int pastEXP
    {
        get { return _pastEXP; }
        private set { _pastEXP = value; }
    }

    public int currentEXP
    {
        get { return _currentEXP; }
        private set { _currentEXP = value; }
    }

    public int pastLevel
    {
        get { return _pastLevel; }
        private set { _pastLevel = value; }
    }

    public int currentLevel
    {
        get { return _currentLevel; }
        private set { _currentLevel = value; }
    }
#endregion
    public CreatureEXPResult() : base(ComposeTypes.CreatureEXP)
    {
        
    }

    public override void Clear()
    {
        baseCreature = null;
        materialCreatures.Clear();
        resultType = ResultType.None;
        _costGold = 0;
        _pastEXP = 0;
        _currentEXP = 0;
        _pastLevel = 0;
        _currentLevel = 0;
    }

    /// <summary>
    /// Stores only the exp and level from before the operation and leaves baseCreature untouched,
    /// so SetCurrentBaseCreature must also be called to get the reference.
    /// </summary>
    public void SetPostBaseCreature(InventoryCreatureData creatureData)
    {
        pastEXP = creatureData.exp;
        pastLevel = creatureData.level;
    }

    public void SetCurrentBaseCreature(InventoryCreatureData creatureData)
    {
        _baseCreature = creatureData;
        _currentEXP = creatureData.exp;
        _currentLevel = creatureData.level;
    }

    /// <summary>
    /// Resolves the ID through InventoryMonsterManager at the moment of the call, so call it while
    /// the material is still in the inventory; the lookup result is appended without a check.
    /// </summary>
    public void AddMaterialCreature(long instanceID)
    {
        InventoryMonsterData creatureData = InventoryMonsterManager.instance.GetItem(instanceID);
        _materialCreatures.Add(creatureData);
    }
}
