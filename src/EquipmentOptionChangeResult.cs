/// <summary>
/// Keeps copies of the four potential options of a piece of equipment and the stone cost of an
/// option change. The constructor creates the four PotentialData objects once. SetPostBaseEquipment
/// copies equipmentData.potentials[0] through [3] into them with DeepCopy, so that array needs at
/// least four entries. Clear resets the objects with Init rather than replacing them, so references
/// taken through potentials stay the same objects.
/// </summary>
public class EquipmentOptionChangeResult : ItemTransformResult
{
#region 변수
    private ResultType _resultType = default(ResultType);
    
    private int _costStone = 0;
    private PotentialData[] _potentials = new PotentialData[4];
#endregion

#region 프로퍼티
    public ResultType resultType
    {
        get { return _resultType; }
        set { _resultType = value; }
    }

    public int costStone
    {
        get { return _costStone; }
        set { _costStone = value; }
    }

    public PotentialData[] potentials
    {
        get { return _potentials; }
    }
#endregion
    public EquipmentOptionChangeResult() : base(ComposeTypes.EquipmentOptionChange)
    {
        for (int i = 0; i < _potentials.Length; ++i)
        {
            _potentials[i] = new PotentialData();
        }
    }

    public override void Clear()
    {
        _resultType = ResultType.None;
        _costStone = 0;
        for (int i = 0; i < _potentials.Length; ++i)
        {
            _potentials[i].Init();
        }
    }
    
    public void SetPostBaseEquipment(InventoryEquipmentData equipmentData)
    {
        for (int i = 0; i < _potentials.Length; ++i)
        {
            _potentials[i].DeepCopy(equipmentData.potentials[i]);
        }
    }
}
