/*
 * Holds one potential entry, built from a PotentialInfo or from one slot of a PotentialMultiInfo.
 * Each copy method first takes the identity fields from its source. SetPotentialTable then looks
 * up the code in PotentialTableManager to fill type, display type, grade and value.
 * ConvertToPotentialInfo writes only the identity fields and the code back out.
 */
using UnityEngine;

public class PotentialData
{
    public long     instanceID = -1;
    public int      number;
    public int      dataID = -1;
    public PotentialType type = PotentialType.None;
    public StatDisplayType statDisplayType;
    public int      grade;
    public float    value;
    public int      potentialPhase;
    public int      potentialLevel;

    /// <summary>
    /// Resets every field except dataID, and sets phase and level to 1 although their field
    /// defaults are 0.
    /// </summary>
    public void Init()
    {
        instanceID = -1;
        number = 0;
        type = PotentialType.None;
        statDisplayType = StatDisplayType.None;
        grade = 0;
        value = 0f;
        potentialPhase = 1;
        potentialLevel = 1;
    }

    public void DeepCopy(PotentialData potentialData)
    {
        // A null source leaves this instance unchanged.
        if (null == potentialData)
            return;

        this.instanceID = potentialData.instanceID;
        this.number = potentialData.number;
        this.dataID = potentialData.dataID;
        this.type = potentialData.type;
        this.statDisplayType = potentialData.statDisplayType;
        this.grade = potentialData.grade;
        this.value = potentialData.value;
        this.potentialPhase = potentialData.potentialPhase;
        this.potentialLevel = potentialData.potentialLevel;
    }

    /// <summary>
    /// DB탐색하여 PotentialData 할당
    /// </summary>
    public void CopyPotential(PotentialInfo potential)
    {
        this.instanceID = potential.idx;
        this.number = potential.pt_no;
        this.potentialPhase = potential.pt_phase;
        this.potentialLevel = potential.pt_level;

        // This must run after the identity fields are set, because a missing table row calls Init,
        // which also resets instanceID, number, phase and level.
        SetPotentialTable(potential.pt_code);
    }

    void SetPotentialTable(int dataID)
    {
        this.dataID = dataID;
        if (Global.IsValidValue(this.dataID))
        {
            // Searches table column 0 by text, so the id matches whenever both values print the
            // same.
            PotentialTable table = PotentialTableManager.GetDataWithValue(0, this.dataID);
            if (null == table)
            {
                Debug.LogError("Not exist potentail table of : " + this.dataID);
                // After this reset, dataID still holds the id that was not found, while everything
                // else is cleared.
                Init();
                return;
            }

            this.type = (PotentialType)table.potentialtype;
            this.statDisplayType = (StatDisplayType)table.valueType;
            this.grade = table.potentialgrade;
            this.value = table.potentialpower;
        }
        else
        {
            this.type = PotentialType.None;
            this.statDisplayType = StatDisplayType.None;
            // Without a valid id the grade becomes 1, whereas Init sets it to 0.
            this.grade = 1;
            this.value = 0.0f;
        }
    }


    public void CopyPotential(PotentialMultiInfo potentialMuliti, int targetIndex)
    {
        // Multi-slot entries get no instance id of their own.
        instanceID = -1;
        number = potentialMuliti.pt_no;
        potentialPhase = potentialMuliti.pt_phase;
        potentialLevel = potentialMuliti.pt_level;

        int dataID = -1;

        // targetIndex 0 to 9 picks pt_code1 to pt_code10, so 2 reads pt_code3; any other index
        // passes -1 on to SetPotentialTable.
        switch (targetIndex)
        {
            case 0: dataID = potentialMuliti.pt_code1; break;
            case 1: dataID = potentialMuliti.pt_code2; break;
            case 2: dataID = potentialMuliti.pt_code3; break;
            case 3: dataID = potentialMuliti.pt_code4; break;
            case 4: dataID = potentialMuliti.pt_code5; break;
            case 5: dataID = potentialMuliti.pt_code6; break;
            case 6: dataID = potentialMuliti.pt_code7; break;
            case 7: dataID = potentialMuliti.pt_code8; break;
            case 8: dataID = potentialMuliti.pt_code9; break;
            case 9: dataID = potentialMuliti.pt_code10; break;
        }

        SetPotentialTable(dataID);
    }

    /// <summary>
    /// Type, display type, grade and value are left out; SetPotentialTable rebuilds them from
    /// pt_code when the result is read back through CopyPotential.
    /// </summary>
    public PotentialInfo ConvertToPotentialInfo()
    {
        return new PotentialInfo
        {
            idx = instanceID,
            pt_no = number,
            pt_code = dataID,
            pt_phase = potentialPhase,
            pt_level = potentialLevel
        };
    }
}
