/*
 * Holds one row of the crystal skill effect table. ReadData fills it from a CSV record by column
 * position. GetValueAtIndex returns any field, boxed, by that same position so the managers can
 * search any column. CopyTo overwrites another instance. The i-prefixed constants are the one key
 * that ties the CSV columns, the switch cases and the serialized fields together.
 */
using System;
using UnityEngine;

[Serializable]
public class CrystalSkillData
{
    /// <summary>
    /// These are the column positions in the CSV record and also the keys for GetValueAtIndex, so
    /// changing one constant moves both the column that is read and the lookup key.
    /// </summary>
    public const byte iCrystalSkillEffectId = 0;
    public const byte iEffectValueType = 1;
    public const byte iValue01 = 2;
    public const byte iValue01Factor = 3;
    public const byte iEffectPrefab = 4;
    public const byte iEffectString = 5;

    [SerializeField]
    private int     _crystalSkillEffectId;
    [SerializeField]
    private byte    _effectValueType;
    [SerializeField]
    private float   _value01;
    [SerializeField]
    private float   _value01Factor;
    [SerializeField]
    private string  _effectPrefab;
    [SerializeField]
    private string  _effectString;

    public int      crystalSkillEffectId { get { return _crystalSkillEffectId; } set { _crystalSkillEffectId = value; } }
    public byte     effectValueType { get { return _effectValueType; } set { _effectValueType = value; } }
    public float    value01 { get { return _value01; } set { _value01 = value; } }
    public float    value01Factor { get { return _value01Factor; } set { _value01Factor = value; } }
    public string   effectPrefab { get { return _effectPrefab; } set { _effectPrefab = value; } }
    public string   effectString { get { return _effectString; } set { _effectString = value; } }


    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record returns early and leaves every field at its previous
        // value.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // Only the id column is read as raw text and passed through DataFunc.ConvertHexU32; the
        // other five columns use typed GetField reads.
        crystalSkillEffectId = DataFunc.ConvertHexU32(reader.GetField(iCrystalSkillEffectId));
        effectValueType = reader.GetField<byte>(iEffectValueType);
        value01 = reader.GetField<float>(iValue01);
        value01Factor = reader.GetField<float>(iValue01Factor);
        effectPrefab = reader.GetField<string>(iEffectPrefab);
        effectString = reader.GetField<string>(iEffectString);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iCrystalSkillEffectId: return crystalSkillEffectId;
            case iEffectValueType: return effectValueType;
            case iValue01: return value01;
            case iValue01Factor: return value01Factor;
            case iEffectPrefab: return effectPrefab;
            case iEffectString: return effectString;
            // Any index outside 0 to 5 returns null instead of a value.
            default: return null;
        }
    }

    /// <summary>
    /// Overwrites all six properties of other, so other must not be null.
    /// </summary>
    public void CopyTo(CrystalSkillData other)
    {
        other.crystalSkillEffectId = this.crystalSkillEffectId;
        other.effectValueType = this.effectValueType;
        other.value01 = this.value01;
        other.value01Factor = this.value01Factor;
        other.effectPrefab = this.effectPrefab;
        other.effectString = this.effectString;
    }
}
