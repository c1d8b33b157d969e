/*
 * Stores the stat bonuses of one piece of equipment before and after a grade-up, for hp, ap, cr,
 * dr, dgr and mastery, plus the gold cost and the consumed material equipment.
 * SetPostBaseEquipment copies the bonus values as they were before the change.
 * SetCurrentBaseEquipment copies them again afterwards and also stores the equipment reference;
 * readers compare each Post and Current pair. Because the values are copied as floats, the before
 * side keeps its numbers whatever later happens to the equipment object. Clear returns every field
 * to zero or null between operations.
 */
using System.Collections.Generic;

public class EquipmentGradeUPResult : ItemTransformResult
{
    #region 변수
    private ResultType _resultType = default(ResultType);
    
    private int _costGold = 0;
    /// <summary>
    /// Each Post field holds a bonus read before the grade-up and its Current partner holds the
    /// same bonus read after it. So hpCurrentEquipBonus minus hpPostEquipBonus gives the HP change:
    /// 12.5 before and 18 after gives 5.5.
    /// </summary>
    private float _hpPostEquipBonus = 0;
    private float _hpCurrentEquipBonus = 0;
    private float _apPostEquipBonus = 0;
    private float _apCurrentEquipBonus = 0;
    private float _crPostEquipBonus = 0;
    private float _crCurrentEquipBonus = 0;
    private float _drPostEquipBonus = 0;
    private float _drCurrentEquipBonus = 0;
    private float _dgrPostEquipBonus = 0;
    private float _dgrCurrentEquipBonus = 0;
    private float _postMasteryEquipBonus = 0;
    private float _currentMasteryEquipBonus = 0;

    /// <summary>
    /// Null until SetCurrentBaseEquipment runs, because SetPostBaseEquipment does not set it.
    /// </summary>
    private InventoryEquipmentData _baseEquipmentData;
    private List<InventoryEquipmentData> _materialEquipments = new List<InventoryEquipmentData>();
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

    public float hpPostEquipBonus
    {
        get { return _hpPostEquipBonus; }
        private set { _hpPostEquipBonus = value; }
    }

    public float hpCurrentEquipBonus
    {
        get { return _hpCurrentEquipBonus; }
        private set { _hpCurrentEquipBonus = value; }
    }

    public float apPostEquipBonus
    {
        get { return _apPostEquipBonus; }
        private set { _apPostEquipBonus = value; }
    }

    public float apCurrentEquipBonus
    {
        get { return _apCurrentEquipBonus; }
        private set { _apCurrentEquipBonus = value; }
    }

    public float crPostEquipBonus
    {
        get { return _crPostEquipBonus; }
        private set { _crPostEquipBonus = value; }
    }


    public float crCurrentEquipBonus
    {
        get { return _crCurrentEquipBonus; }
        private set { _crCurrentEquipBonus = value; }
    }

    public float drPostEquipBonus
    {
        get { return _drPostEquipBonus; }
        private set { _drPostEquipBonus = value; }
    }

    public float drCurrentEquipBonus
    {
        get { return _drCurrentEquipBonus; }
        private set { _drCurrentEquipBonus = value; }
    }

    public float dgrPostEquipBonus
    {
        get { return _dgrPostEquipBonus; }
        private set { _dgrPostEquipBonus = value; }
    }

    public float dgrCurrentEquipBonus
    {
        get { return _dgrCurrentEquipBonus; }
        private set { _dgrCurrentEquipBonus = value; }
    }

    public float postMasteryEquipBonus
    {
        get { return _postMasteryEquipBonus; }
        private set { _postMasteryEquipBonus = value; }
    }

    public float currentMasteryEquipBonus
    {
        get { return _currentMasteryEquipBonus; }
        private set { _currentMasteryEquipBonus = value; }
    }

    public InventoryEquipmentData baseEquipmentData
    {
        get { return _baseEquipmentData; }
        private set { _baseEquipmentData = value; }
    }

    public List<InventoryEquipmentData> materialEquipments
    {
        get { return _materialEquipments; }
    }
#endregion
    public EquipmentGradeUPResult() : base(ComposeTypes.EquipmentGradeUP)
    {
        
    }

    /// <summary>
    /// Assigns through the private setters, which has the same effect as writing the fields
    /// directly.
    /// </summary>
    public override void Clear()
    {
        resultType = ResultType.None;
        costGold = 0;
        hpPostEquipBonus = 0;
        apPostEquipBonus = 0;
        crPostEquipBonus = 0;
        drPostEquipBonus = 0;
        dgrPostEquipBonus = 0;
        postMasteryEquipBonus = 0;

        hpCurrentEquipBonus = 0;
        apCurrentEquipBonus = 0;
        crCurrentEquipBonus = 0;
        drCurrentEquipBonus = 0;
        dgrCurrentEquipBonus = 0;
        currentMasteryEquipBonus = 0;
        baseEquipmentData = null;

        materialEquipments.Clear();
    }

    /// <summary>
    /// Reads only the six bonus numbers; the argument is dereferenced, so it must not be null.
    /// </summary>
    public void SetPostBaseEquipment(InventoryEquipmentData equipmentData)
    {
        hpPostEquipBonus = equipmentData.hpEquipBonus;
        apPostEquipBonus = equipmentData.apEquipBonus;
        crPostEquipBonus = equipmentData.crEquipBonus;
        drPostEquipBonus = equipmentData.drEquipBonus;
        dgrPostEquipBonus = equipmentData.dgrEquipBonus;
        postMasteryEquipBonus = equipmentData.masteryEquipBonus;
    }

    public void SetCurrentBaseEquipment(InventoryEquipmentData equipmentData)
    {
        baseEquipmentData = equipmentData;
        
        hpCurrentEquipBonus = equipmentData.hpEquipBonus;
        apCurrentEquipBonus = equipmentData.apEquipBonus;
        crCurrentEquipBonus = equipmentData.crEquipBonus;
        drCurrentEquipBonus = equipmentData.drEquipBonus;
        dgrCurrentEquipBonus = equipmentData.dgrEquipBonus;
        currentMasteryEquipBonus = equipmentData.masteryEquipBonus;
    }

    /// <summary>
    /// Looks the material up by instance ID at the moment of the call, so call it while the item is
    /// still in the equipment inventory; the lookup result is appended without a check.
    /// </summary>
    public void AddMaterialEquipment(long instanceID)
    {
        InventoryEquipmentData equipmentData = InventoryEquipmentManager.instance.GetItem(instanceID);
        _materialEquipments.Add(equipmentData);
    }
}
