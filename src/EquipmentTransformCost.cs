using UnityEngine;
using System;


/// <summary>
/// One row of the equipment conversion cost table: the grade, the cost item and the amount used.
/// </summary>
[System.Serializable]
public class EquipmentTransformCost {
    /// <summary>
    /// 전환하고자하는 장비의 대상 등급
    /// </summary>
    public const byte iEquipGrade = 0; /// <summary>
    /// 현 재장 비의 등급에 필 요한 전환 비용1
    /// </summary>
    public const byte iCostItem = 1; /// <summary>
    /// 소비 재료 수
    /// </summary>
    public const byte iCostValue = 2;
   
    /// <summary>
    /// 전환하고자하는 장비의 대상 등급
    /// </summary>
    [UnityEngine.SerializeField]
    private byte _equipGrade;
    /// <summary>
    /// 현 재장 비의 등급에 필 요한 전환 비용1
    /// </summary>
    [UnityEngine.SerializeField]
    private int _costItem;
    /// <summary>
    /// 소비 재료 수
    /// </summary>
    [UnityEngine.SerializeField]
    private int _costValue;
    
    public EquipmentTransformCost() { }// end constructor

    /// <summary>
    /// 전환하고자하는 장비의 대상 등급
    /// </summary>
    public byte equipGrade {
        get { return _equipGrade; }
        set { _equipGrade = value; }
    }
    /// <summary>
    /// 현 재장 비의 등급에 필 요한 전환 비용1
    /// </summary>
    public int costItem {
        get { return _costItem; }
        set { _costItem = value; }
    }
    /// <summary>
    /// 소비 재료 수
    /// </summary>
    public int costValue {
        get { return _costValue; }
        set { _costValue = value; }
    }

    /// <summary>
    /// A null reader or an empty record leaves the fields unchanged. Column 1 is parsed with
    /// ConvertHexU32 and not as a decimal int.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null || reader.IsRecordEmpty()) return;

        this.equipGrade = reader.GetField<byte>(0); this.costItem = DataFunc.ConvertHexU32(reader.GetField(1)); this.costValue = reader.GetField<int>(2);
    } // end ReadData

    /// <summary>
    /// Any index other than 0, 1 or 2 gives null.
    /// </summary>
    public object GetValueAtIndex(int index) {
        switch (index) {
            case 0: return this.equipGrade;
            case 1: return this.costItem;
            case 2: return this.costValue;
            default: return null;
        }
    } // end GetValueAtIndex

    public void CopyTo(EquipmentTransformCost other) {
        other.equipGrade = this.equipGrade;
        other.costItem = this.costItem;
        other.costValue = this.costValue;
    } // end CopyTo

} // end class
