/// <summary>
/// Records one equipment transcendence: the base equipment with its enchant count from before, and
/// a material. The material is either another equipment's table and enchant or a plain item ID. The
/// two SetMaterial overloads keep these cases exclusive: the table overload sets the item ID to -1,
/// and the item overload nulls the table and zeros its enchant. Readers can therefore tell which
/// kind was used by checking materialItemDataID against -1.
/// </summary>
public class EquipmentTranscendResult : ItemTransformResult
{
#region 변수
    private ResultType _resultType = default(ResultType);
    
    public int beforeEnchantCount = 0;
    public InventoryEquipmentData baseEquipmentData = null;

    public EquipTable materialEquipTable = null;
    public int materialEquipEnchant = 0;
    public int materialItemDataID = 0;
#endregion

#region 프로퍼티
    public ResultType resultType
    {
        get { return _resultType; }
        set { _resultType = value; }
    }
#endregion

    public EquipmentTranscendResult() : base(ComposeTypes.EquipmentSmelt)
    {
        
    }

    public override void Clear()
    {
        baseEquipmentData = null;
        materialEquipEnchant = 0;
        materialEquipTable = null;
        materialItemDataID = -1;
    }

    public void SetBaseEquipment(InventoryEquipmentData equipmentData, int beforEnchant)
    {
        baseEquipmentData = equipmentData;
        beforeEnchantCount = beforEnchant;
    }

    public void SetMaterial(EquipTable table, int enchant)
    {
        materialEquipTable = table;
        materialEquipEnchant = enchant;
        materialItemDataID = -1;
    }

    public void SetMaterial(int itemID)
    {
        materialItemDataID = itemID;
        materialEquipTable = null;
        materialEquipEnchant = 0;
    }
}
