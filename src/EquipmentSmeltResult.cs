/// <summary>
/// Keeps the before-and-after view of one equipment smelt: the maximum enchant count before and
/// after, plus the equipment table and four potentials from before. It also holds the gold cost and
/// a material item ID and count. SetPostBaseEquipment takes the equipment's prior state and copies
/// its potentials into four preallocated objects. SetCurrentBaseEquipment takes the new state and
/// also stores the equipment reference. Clear zeros the counts, nulls the table and reference, sets
/// the material item ID to -1 and resets the potentials in place.
/// </summary>
public class EquipmentSmeltResult : ItemTransformResult
{
#region 변수
    private ResultType _resultType = default(ResultType);
    
    private int _costGold = 0;
    private int _postMaxEnchantCount = 0;
    private int _currentMaxEnchantCount = 0;
    private EquipTable _postEquipTable;
    private InventoryEquipmentData _baseEquipmentData;
    private int _meterialItemDataID = 0;
    private int _meterialItemCount = 0;
    
    private PotentialData[] _potentials = new PotentialData[4];
#endregion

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

    public int postMaxEnchantCount
    {
        get { return _postMaxEnchantCount; }
    }

    public int currentMaxEnchantCount
    {
        get { return _currentMaxEnchantCount; }
    }

    public PotentialData[] potentials
    {
        get { return _potentials; }
    }

    public EquipTable postEquipTable
    {
        get { return _postEquipTable; }
    }

    public InventoryEquipmentData baseEquipmentData
    {
        get { return _baseEquipmentData; }
        private set { _baseEquipmentData = value; }
    }

    public int meterialItemDataID
    {
        get { return _meterialItemDataID; }
        set { _meterialItemDataID = value; }
    }

    public int meterialItemCount
    {
        get { return _meterialItemCount; }
        set { _meterialItemCount = value; }
    }
#endregion
    public EquipmentSmeltResult() : base(ComposeTypes.EquipmentSmelt)
    {
        for (int i = 0; i < _potentials.Length; ++i)
        {
            _potentials[i] = new PotentialData();
        }
    }

    public override void Clear()
    {
        resultType = ResultType.None;
        costGold = 0;
        _postMaxEnchantCount = 0;
        _currentMaxEnchantCount = 0;
        _postEquipTable = null;
        baseEquipmentData = null;
        _meterialItemDataID = -1;
        for (int i = 0; i < _potentials.Length; ++i)
        {
            _potentials[i].Init();
        }
    }

    public void SetPostBaseEquipment(InventoryEquipmentData equipmentData)
    {
        _postMaxEnchantCount = equipmentData.maxEnchantCount;
        // Keeps the table reference itself, not a copy, so postEquipTable is the same EquipTable
        // object the equipment held before the smelt.
        _postEquipTable = equipmentData.data;
        // Reads potentials[0] through [3], so the equipment's array needs at least four entries.
        for (int i = 0; i < _potentials.Length; ++i)
        {
            _potentials[i].DeepCopy(equipmentData.potentials[i]);
        }
    }

    public void SetCurrentBaseEquipment(InventoryEquipmentData equipmentData)
    {
        _currentMaxEnchantCount = equipmentData.maxEnchantCount;
        _baseEquipmentData = equipmentData;    
    }
}
