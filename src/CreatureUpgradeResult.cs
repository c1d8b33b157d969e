/*
 * Records one potential upgrade on a creature: the creature and its potential before, a list of
 * candidate potentials after, and combat power values. SetBeforeBaseCreature fills the before
 * side, and each SetAfterBaseCreature call appends a freshly allocated copy. GetHigherPowerIndex
 * picks the strongest entry from afterCombatPower, which callers fill directly through the public
 * list.
 */
using System.Collections.Generic;

public class CreatureUpgradeResult : ItemTransformResult
{
#region 변수
    private PotentialGrade _resultType = PotentialGrade.None;

    private InventoryCreatureData _baseCreature = null;
    private PotentialData _beforePotential = new PotentialData();
    private List<PotentialData> _afterPotentials = new List<PotentialData>();

    public int beforeCombatPower = 0;
    public List<int> afterCombatPower = new List<int>();

    //어떤 잠재능력인지 알려주기위한 잠재능력 아이디
    public long potentialMulitiID = -1;
    #endregion

#region 프로퍼티

    public PotentialGrade resultType
    {
        get { return _resultType; }
        set { _resultType = value; }
    }

    public PotentialData beforePotential
    {
        get { return _beforePotential; }
    }

    public List<PotentialData> afterPotentials
    {
        get { return _afterPotentials; }
    }

    public InventoryCreatureData baseCreature
    {
        get { return _baseCreature; }
        private set { _baseCreature = value; }
    }
#endregion
    public CreatureUpgradeResult() : base(ComposeTypes.CreaturePotentialUpgrade)
    {
        
    }

    public override void Clear()
    {
        baseCreature = null;
        resultType = PotentialGrade.None;
        potentialMulitiID = -1;
        _beforePotential.Init();
        // Each after-potential is Init'ed before the list is emptied, so any code still holding
        // one of those objects does not see stale values.
        for (int i = 0; i < _afterPotentials.Count; ++i)
        {
            _afterPotentials[i].Init();
        }
        _afterPotentials.Clear();
        beforeCombatPower = 0;
        afterCombatPower.Clear();
    }

    public void SetBeforeBaseCreature(InventoryCreatureData creatureData, PotentialData potential)
    {
        baseCreature = creatureData;
        _beforePotential.DeepCopy(potential);
    }

    public void SetAfterBaseCreature(PotentialData potential)
    {
        PotentialData data = new PotentialData();
        data.DeepCopy(potential);
        _afterPotentials.Add(data);
    }

    /// <summary>
    /// Returns the index of the first largest value above zero, or -1 if the list is empty or no
    /// value exceeds zero. For example, [0, 300, 300, 120] gives 1, because a tie does not replace
    /// the earlier index.
    /// </summary>
    public int GetHigherPowerIndex()
    {
        int idx = -1;
        int power = 0;

        for (int i = 0; i < afterCombatPower.Count; i++)
        {
            if (power < afterCombatPower[i])
            {
                power = afterCombatPower[i];
                idx = i;
            }
        }

        return idx;
    }
}
