/*
 * Captures a creature's HP, MP, AP, DR, combat power, grade, level and five potential slots before
 * and after a rebirth or awakening, along with the consumed material creatures.
 * SetPostBaseCreature fills the before side and SetCurrentBaseCreature fills the after side. Each
 * of those calls appends eight entries to its stat list, so Clear must run between operations or
 * the lists keep growing. Potentials are written with DeepCopy into objects this class owns, not
 * stored as references to the creature's own potentials.
 */
using System.Collections.Generic;

public class CreatureRebirthResult : ItemTransformResult
{
#region 변수
    private ResultType _resultType = default(ResultType);
    
    private int _costGold = 0;
    private byte _pastGrade = 0;
    private int _pastLevel = 0;
    private int _currentGrade = 0;

    //환생전과 후 스탯
    public int beforeHP = 0;
    public int afterHP = 0;
    public int beforeMP = 0;
    public int afterMP = 0;
    public float beforeAP = 0;
    public float afterAP = 0;
    public float beforeDR = 0;
    public float afterDR = 0;
    /// <summary>
    /// -1 is the unset value that Clear restores, which keeps it apart from any computed combat
    /// power.
    /// </summary>
    public int beforeCombat = -1;
    public int afterCombat = -1;
    /// <summary>
    /// The order is HP, MP, AP, DR, CR, DGR, Hr, Car, giving eight entries, with float stats
    /// truncated to int; afterStat uses the same order, so index i in both lists refers to the same
    /// stat.
    /// </summary>
    public List<int> beforeStat = new List<int>();
    public List<int> afterStat = new List<int>();

    private CreatureData _pastCreatureData = null;
    private CreatureData _currentCreatureData = null;
    private InventoryCreatureData _baseCreature = null;
    /// <summary>
    /// Fixed at five slots; the constructor fills each slot with an object that later calls reuse
    /// in place.
    /// </summary>
    private PotentialData[] _beforePotentials = new PotentialData[5];
    private PotentialData[] _afterPotentials = new PotentialData[5];

    private List<CreatureData> _materialCreatures = new List<CreatureData>();
#endregion

    /// <summary>
    /// Allocates the ten PotentialData objects once. Clear and the setters only Init or DeepCopy
    /// into them, so the slots are never null after construction.
    /// </summary>
    public CreatureRebirthResult() : base(ComposeTypes.CreatureRebirth)
    {
        for (int i = 0; i < 5; ++i)
        {
            _beforePotentials[i] = new PotentialData();
            _afterPotentials[i] = new PotentialData();
        }
    }

#region 프로퍼티
    public ResultType resultType
    {
        get { return _resultType; }
        set { _resultType = value; }
    }

    public int costGold
    {
        get { return _costGold; }
        set { _costGold = value; }
    }

    public byte pastGrade
    {
        get { return _pastGrade; }
    }

    public int pastLevel
    {
        get { return _pastLevel; }
    }

    public int currentGrade
    {
        get { return _currentGrade; }
    }

    public PotentialData[] beforePotentials
    {
        get { return _beforePotentials; }
    }

    public PotentialData[] afterPotentials
    {
        get { return _afterPotentials; }
    }

    public CreatureData pastCreatureData
    {
        get { return _pastCreatureData; }
    }

    public CreatureData currentCreatureData
    {
        get { return _currentCreatureData; }
    }

    public InventoryCreatureData baseCreature
    {
        get { return _baseCreature; }
    }

    public List<CreatureData> materialCreatures
    {
        get { return _materialCreatures; }
    }
#endregion
    public override void Clear()
    {
        _baseCreature = null;
        _materialCreatures.Clear();
        _resultType = ResultType.None;
        _costGold = 0;
        _pastGrade = 0;
        _pastLevel = 0;
        _currentGrade = 0;
        _pastCreatureData = null;
        _currentCreatureData = null;
        beforeHP = 0;
        afterHP = 0;
        beforeMP = 0;
        afterMP = 0;
        beforeAP = 0;
        afterAP = 0;
        beforeDR = 0;
        afterDR = 0;
        beforeCombat = -1;
        afterCombat = -1;
        // Potentials are reset with Init rather than replaced, so references handed out earlier
        // still point at the same objects, which now hold reset data.
        for (int i = 0; i < 5; ++i)
        {
            _beforePotentials[i].Init();
            _afterPotentials[i].Init();
        }
        beforeStat.Clear();
        afterStat.Clear();
    }

    public void SetPostBaseCreature(InventoryCreatureData creatureData)
    {
        _pastGrade = creatureData.grade;
        _pastLevel = creatureData.level;
        _pastCreatureData = creatureData.data;
        beforeHP = StatStringManager.MaxHP(creatureData);
        beforeMP = StatStringManager.MaxMP(creatureData);
        beforeAP = StatStringManager.MaxAP(creatureData);
        beforeDR = StatStringManager.MaxDR(creatureData);
        beforeCombat = GameRule.GetCombatPower(creatureData);
        
        beforeStat.Add(beforeHP);
        beforeStat.Add(beforeMP);
        // The cast truncates toward zero; an AP of 152.8 is stored here as 152, while beforeAP
        // keeps 152.8.
        beforeStat.Add((int)beforeAP);
        beforeStat.Add((int)beforeDR);
        beforeStat.Add((int)StatStringManager.MaxCR(creatureData));
        beforeStat.Add((int)StatStringManager.MaxDGR(creatureData));
        beforeStat.Add((int)StatStringManager.MaxHr(creatureData));
        beforeStat.Add((int)StatStringManager.MaxCar(creatureData));

        // Reads creatureData.potentials[0] through [4], so the creature's array must hold at least
        // five entries.
        for (int i = 0; i < 5; ++i)
        {
            _beforePotentials[i].DeepCopy(creatureData.potentials[i]);
        }

    }

    public void SetCurrentBaseCreature(InventoryCreatureData creatureData)
    {
        // Only this setter stores the creature reference, so baseCreature stays null until the
        // after state is recorded.
        _baseCreature = creatureData;
        _currentGrade = creatureData.grade;
        _currentCreatureData = creatureData.data;
        afterHP = StatStringManager.MaxHP(creatureData);
        afterMP = StatStringManager.MaxMP(creatureData);
        afterAP = StatStringManager.MaxAP(creatureData);
        afterDR = StatStringManager.MaxDR(creatureData);
        afterCombat = GameRule.GetCombatPower(creatureData);
        
        afterStat.Add(afterHP);
        afterStat.Add(afterMP);
        afterStat.Add((int)afterAP);
        afterStat.Add((int)afterDR);
        afterStat.Add((int)StatStringManager.MaxCR(creatureData));
        afterStat.Add((int)StatStringManager.MaxDGR(creatureData));
        afterStat.Add((int)StatStringManager.MaxHr(creatureData));
        afterStat.Add((int)StatStringManager.MaxCar(creatureData));
        for (int i = 0; i < 5; ++i)
        {
            _afterPotentials[i].DeepCopy(creatureData.potentials[i]);
        }
    }

    /// <summary>
    /// Null materials are skipped, and only the creature's data definition is kept, not the
    /// inventory entry.
    /// </summary>
    public void AddMaterialCreature(InventoryMonsterData creatureData)
    {
        if (creatureData != null)
        {
            _materialCreatures.Add(creatureData.data);
        }
    }
}
