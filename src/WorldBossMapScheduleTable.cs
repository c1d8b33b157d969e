/*
 * Holds one world boss map schedule row. It is read from a CSV record by the four column
 * constants, exposed by column through GetValueAtIndex, and copied with CopyTo.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class WorldBossMapScheduleTable
{
    public const byte iWorldType = 0;
    public const byte iVoyageNo = 1;
    public const byte iHp = 2;
    public const byte iDgId = 3;

    //--------------------------------------
    [SerializeField]
    private int _worldType;
    /// <summary>
    /// A byte, so the CSV value for voyageNo must fit in 0 to 255.
    /// </summary>
    [SerializeField]
    private byte _voyageNo;
    [SerializeField]
    private float _hp;
    [SerializeField]
    private int _dgId;

    //--------------------------------------
    public int worldType { get { return _worldType; } set { _worldType = value; } }
    public byte voyageNo { get { return _voyageNo; } set { _voyageNo = value; } }
    public float hp { get { return _hp; } set { _hp = value; } }
    public int dgId { get { return _dgId; } set { _dgId = value; } }


    //--------------------------------------
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves all fields unchanged.
        if(reader == null || reader.IsRecordEmpty()){ return; }

        worldType = reader.GetField<int>(iWorldType);
        voyageNo = reader.GetField<byte>(iVoyageNo);
        hp = reader.GetField<float>(iHp);
        // dgId is the only field passed through DataFunc.ConvertHexU32; the others use typed
        // reads.
        dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
    }

    /// <summary>
    /// hp comes back as a boxed float. Indexes other than 0 to 3 return null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch(index)
        {
            case iWorldType: return worldType;
            case iVoyageNo: return voyageNo;
            case iHp: return hp;
            case iDgId: return dgId;

            default: return null;
        }
    }

    public void CopyTo(WorldBossMapScheduleTable other)
    {
        other.worldType = worldType;
        other.voyageNo = voyageNo;
        other.hp = hp;
        other.dgId = dgId;
    }
}
