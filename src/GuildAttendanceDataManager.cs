/*
 * Keeps the guild attendance reward rows, which come from a bundled asset, from the server list or
 * from a local binary file. SetGuildAttedanceData rebuilds the rows from server info. SaveData
 * writes the shared instance's rows with a version number to the file, and LoadData reads them
 * back into that instance and returns the version. The binary layout exists only as the matching
 * order of reads and writes in those two methods. A separate partial part keeps a JSON cache under
 * another key.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GuildAttendanceDataManager : ScriptableObject
{
    /// <summary>
    /// File key shared by LoadData and SaveData; the JSON cache in GetCacheFileName uses a
    /// different key.
    /// </summary>
    private static readonly string es2Identifier = "guildattendancedata.dat";

    public static int LoadData()
    {
        // -1 is the result when no file exists or when it holds no rows.
        int version = -1;

        if (!ES2.Exists(es2Identifier))
        {
            return version;
        }

        using (ES2Reader reader = ES2Reader.Create(es2Identifier))
        {
            version = reader.Read<int>();

            int dataCount = reader.Read<int>();
            // With zero rows the stored version is discarded and the existing data is left
            // untouched, so the caller sees -1 just as for a missing file.
            if (dataCount == 0)
            {
                return -1;
            }

            // When the count matches the current array, the existing row objects are overwritten
            // in place; otherwise a fresh array of fresh rows is built.
            bool bLoadArr = instance._data.Length != dataCount;

            if (bLoadArr)
            {
                instance._data = new GuildAttendanceData[dataCount];
            }

            for (int i = 0; i < dataCount; ++i)
            {
                if (bLoadArr)
                {
                    instance.data[i] = new GuildAttendanceData();
                }
                // Fields are read in the exact order SaveData writes them: one byte, then thirteen
                // ints. Changing either side alone misaligns every following value.
                instance.data[i].guildAttendanceNo = reader.Read<byte>();
                instance.data[i].attendanceGold = reader.Read<int>();
                instance.data[i].attendanceCash = reader.Read<int>();
                instance.data[i].attendanceManastone = reader.Read<int>();
                instance.data[i].attendanceGene = reader.Read<int>();
                instance.data[i].geneCount = reader.Read<int>();
                instance.data[i].attendanceMonster = reader.Read<int>();
                instance.data[i].monsterLevel = reader.Read<int>();
                instance.data[i].attendanceWp = reader.Read<int>();
                instance.data[i].attendanceEquip = reader.Read<int>();
                instance.data[i].attendanceItem = reader.Read<int>();
                instance.data[i].itemCount = reader.Read<int>();
                instance.data[i].attendanceCapsule = reader.Read<int>();
                instance.data[i].attendanceEnergy = reader.Read<int>();
            }
        }


        return version;
    }

    public static void SaveData(int version)
    {
        // Saves instance.data, so rows filled through SetGuildAttedanceData reach the file only if
        // that method was called on instance.
        int dataCount = instance.data.Length;

        using (ES2Writer writer = ES2Writer.Create(es2Identifier))
        {
            // Layout is the version, the row count, then each row's fields in the order LoadData
            // reads them.
            writer.Write(version);
            writer.Write(dataCount);
            for (int i = 0; i < dataCount; ++i)
            {
                writer.Write(instance.data[i].guildAttendanceNo);
                writer.Write(instance.data[i].attendanceGold);
                writer.Write(instance.data[i].attendanceCash);
                writer.Write(instance.data[i].attendanceManastone);
                writer.Write(instance.data[i].attendanceGene);
                writer.Write(instance.data[i].geneCount);
                writer.Write(instance.data[i].attendanceMonster);
                writer.Write(instance.data[i].monsterLevel);
                writer.Write(instance.data[i].attendanceWp);
                writer.Write(instance.data[i].attendanceEquip);
                writer.Write(instance.data[i].attendanceItem);
                writer.Write(instance.data[i].itemCount);
                writer.Write(instance.data[i].attendanceCapsule);
                writer.Write(instance.data[i].attendanceEnergy);
            }
            writer.Save(false);
        }
    }

    public bool SetGuildAttedanceData(List<AttendanceGuildInfo> attendancelist)
    {
        // Only a null list gives false; an empty list yields an empty table and true.
        if (attendancelist == null)
        {
            return false;
        }
        // The first pass counts non-null entries so the array is sized exactly; for [a, null, b]
        // it holds two rows, with a at 0 and b at 1.
        int attentcount = 0;
        foreach (AttendanceGuildInfo attendinfo in attendancelist)
        {
            if (attendinfo != null)
            {
                attentcount++;
            }
        }

        _data = new GuildAttendanceData[attentcount];
        int dataIndex = 0;
        for (int i = 0; i < attendancelist.Count; i++)
        {
            AttendanceGuildInfo info = attendancelist[i];
            if (info == null)
            {
                continue;
            }
            GuildAttendanceData attendanceData = new GuildAttendanceData();
            _data[dataIndex++] = attendanceData;

            // In an unchecked context the cast keeps only the low eight bits, so an attend count
            // of 300 is stored as 44.
            attendanceData.guildAttendanceNo = (byte)info.attend_count;
            attendanceData.attendanceGold = info.reward_gold;
            attendanceData.attendanceCash = info.reward_jewelry;
            attendanceData.attendanceManastone = info.reward_manastone;
            // Gene, monster, equip, item and capsule rewards are passed through
            // DataFunc.ConvertHexU32; the other fields are copied as they are.
            attendanceData.attendanceGene = DataFunc.ConvertHexU32(info.reward_gene);
            attendanceData.geneCount = info.reward_count;
            attendanceData.attendanceMonster = DataFunc.ConvertHexU32(info.reward_monster);
            attendanceData.monsterLevel = info.reward_mon_level;
            attendanceData.attendanceWp = info.reward_friendship;
            attendanceData.attendanceEquip = DataFunc.ConvertHexU32(info.reward_equip);
            attendanceData.attendanceItem = DataFunc.ConvertHexU32(info.reward_item);
            attendanceData.itemCount = info.reward_item_count;
            attendanceData.attendanceCapsule = DataFunc.ConvertHexU32(info.reward_capsule);
            attendanceData.attendanceEnergy = info.reward_stamina;
        }

        return true;
    }
    

	[SerializeField]
	GuildAttendanceData[] _data = new GuildAttendanceData[0];

	static GuildAttendanceDataManager _instance;

	public GuildAttendanceData[] data { get { return _data; } }

	public static GuildAttendanceDataManager instance
	{
		get {
			return LoadInstance();
		}
	}

	static GuildAttendanceDataManager LoadInstance()
	{
		// The asset is loaded only while the reference is null, so a failed load is retried on the
		// next access.
		if( _instance == null )
		{
			string bundleName = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "guildattendancedata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<GuildAttendanceDataManager>(bundleName, "guildattendancedata_cn", false);
		}
		return _instance;
	}

	public static GuildAttendanceData GetDataAtIndex(int index)
	{
		if( index >= 0 && index < instance.data.Length )
		{
			return instance.data[index];
		}
		else
		{
			return null;
		}
	}

	public static GuildAttendanceData GetDataWithValue(int fieldNo, object value)
	{
		foreach( var data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return data;
		}

		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var arrData = instance.data;

		for( int i = 0 ; i < arrData.Length ; ++i )
		{
			if( arrData[i] == null ) continue;

			object v = arrData[i].GetValueAtIndex(fieldNo);
			if( v.ToString() == value.ToString() ) return i;
		}
		
		return -1;
	}
}

//database cache (start with cache)
public partial class GuildAttendanceDataManager : ScriptableObject
{
	public void SaveDataCache()
	{
		string data = UtilFunc.JsonSerialize(_data);

		string filename = GetCacheFileName();
		ES2.Save(data, filename);
	}

	public void LoadDataCache()
	{
		// If no cache entry exists the current rows are kept; otherwise they are replaced by the
		// deserialized array.
		string filename = GetCacheFileName();

		if( false == ES2.Exists(filename) )
		{
			return;
		}

		string data = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<GuildAttendanceData[]>(data);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	string GetCacheFileName()
	{
		string filename = "GuildAttendanceData_CN";
		return filename;
	}
}
