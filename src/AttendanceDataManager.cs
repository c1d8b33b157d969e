using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily check-in rewards. The rows come from the datatable bundle and are replaced by the
/// server's list when it sends a newer version; SaveData keeps that list and its version on the
/// device and LoadData reads them back.
/// </summary>
public class AttendanceDataManager : ScriptableObject
{
	private static readonly string es2Identifier = "attendancedata.dat";

	private static AttendanceDataManager _instance;

	[SerializeField]
	private AttendanceData[] _data = new AttendanceData[0];

	public AttendanceData[] data
	{
		get { return _data; }
	}

	public static AttendanceDataManager instance
	{
		get { return LoadInstance(); }
	}

	private static AttendanceDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "attendancedata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<AttendanceDataManager>(assetPath, "attendancedata_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// Reads the saved list into the rows and returns its version, the one to send with the next
	/// attendance request; -1 when nothing is saved or the saved list is empty. The fields are read
	/// in SaveData's order.
	/// </summary>
	public static int LoadData()
	{
		if (!ES2.Exists(es2Identifier))
		{
			return -1;
		}

		using (ES2Reader reader = ES2Reader.Create(es2Identifier))
		{
			int version = reader.Read<int>();
			int dataCount = reader.Read<int>();
			if (dataCount == 0)
			{
				return -1;
			}

			instance._data = new AttendanceData[dataCount];
			for (int i = 0; i < dataCount; ++i)
			{
				instance._data[i] = new AttendanceData();
				instance._data[i].attendanceNo = reader.Read<byte>();
				instance._data[i].attendanceYear = reader.Read<int>();
				instance._data[i].attendanceDate = reader.Read<byte>();
				instance._data[i].attendanceGold = reader.Read<int>();
				instance._data[i].attendanceCash = reader.Read<int>();
				instance._data[i].attendanceManastone = reader.Read<int>();
				instance._data[i].attendanceGene = reader.Read<int>();
				instance._data[i].geneCount = reader.Read<int>();
				instance._data[i].attendanceMonster = reader.Read<int>();
				instance._data[i].monsterLevel = reader.Read<int>();
				instance._data[i].attendanceWp = reader.Read<int>();
				instance._data[i].attendanceEquip = reader.Read<int>();
				instance._data[i].attendanceItem = reader.Read<int>();
				instance._data[i].itemCount = reader.Read<int>();
				instance._data[i].attendanceCapsule = reader.Read<int>();
			}

			return version;
		}
	}

	/// <summary>
	/// Writes the version, the row count and each row's fields in column order.
	/// </summary>
	public static void SaveData(int version)
	{
		AttendanceData[] rows = instance.data;

		using (ES2Writer writer = ES2Writer.Create(es2Identifier))
		{
			writer.Write(version);
			writer.Write(rows.Length);
			foreach (AttendanceData row in rows)
			{
				writer.Write(row.attendanceNo);
				writer.Write(row.attendanceYear);
				writer.Write(row.attendanceDate);
				writer.Write(row.attendanceGold);
				writer.Write(row.attendanceCash);
				writer.Write(row.attendanceManastone);
				writer.Write(row.attendanceGene);
				writer.Write(row.geneCount);
				writer.Write(row.attendanceMonster);
				writer.Write(row.monsterLevel);
				writer.Write(row.attendanceWp);
				writer.Write(row.attendanceEquip);
				writer.Write(row.attendanceItem);
				writer.Write(row.itemCount);
				writer.Write(row.attendanceCapsule);
			}
			writer.Save(false);
		}
	}

	/// <summary>
	/// Replaces the rows with the server's list, keyed at two levels (the inner entries are the
	/// rows, in order); null entries are skipped. A null list leaves the rows as they are and
	/// returns false. Id columns arrive as hex text.
	/// </summary>
	public bool SetAttendanceData(Dictionary<string, Dictionary<string, AttendanceInfo>> infoList)
	{
		if (infoList == null)
		{
			return false;
		}

		List<AttendanceData> rows = new List<AttendanceData>();
		foreach (Dictionary<string, AttendanceInfo> group in infoList.Values)
		foreach (AttendanceInfo info in group.Values)
		{
			if (info == null)
			{
				continue;
			}

			AttendanceData row = new AttendanceData();
			row.attendanceNo = (byte)info.attend_count;
			row.attendanceYear = DataFunc.ConvertHexU32(info.attend_year);
			row.attendanceDate = (byte)info.attend_date;
			row.attendanceGold = info.reward_gold;
			row.attendanceCash = info.reward_jewelry;
			row.attendanceManastone = info.reward_manastone;
			row.attendanceGene = DataFunc.ConvertHexU32(info.reward_gene);
			row.geneCount = info.reward_count;
			row.attendanceMonster = DataFunc.ConvertHexU32(info.reward_monster);
			row.monsterLevel = info.reward_mon_level;
			row.attendanceWp = info.reward_friendship;
			row.attendanceEquip = DataFunc.ConvertHexU32(info.reward_equip);
			row.attendanceItem = DataFunc.ConvertHexU32(info.reward_item);
			row.itemCount = info.reward_item_count;
			row.attendanceCapsule = DataFunc.ConvertHexU32(info.reward_capsule);
			rows.Add(row);
		}

		_data = rows.ToArray();
		return true;
	}

	public static AttendanceData GetDataAtIndex(int index)
	{
		if (0 <= index && index < instance.data.Length)
		{
			return instance.data[index];
		}

		return null;
	}

	/// <summary>
	/// The first row whose column fieldNo has the value, compared as ToString text.
	/// </summary>
	public static AttendanceData GetDataWithValue(int fieldNo, object value)
	{
		foreach (AttendanceData record in instance.data)
		{
			if (record.GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return record;
			}
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		AttendanceData[] records = instance.data;
		for (int i = 0; i < records.Length; ++i)
		{
			if (records[i] == null)
			{
				continue;
			}

			if (records[i].GetValueAtIndex(fieldNo).ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}

	public void SaveDataCache()
	{
		ES2.Save(UtilFunc.JsonSerialize(_data), GetCacheFileName());
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
		{
			return;
		}

		_data = UtilFunc.JsonDeserialize<AttendanceData[]>(ES2.Load<string>(fileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "AttendanceData_CN";
	}
}
