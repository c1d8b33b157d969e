using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The short-term attendance rewards: one row per day of each attendance popup. The rows come from
/// the datatable bundle and are replaced by the server's list when it sends a newer version, which
/// SaveData keeps on the device and LoadData reads back with the popups.
/// </summary>
public class ShortAttendDataManager : ScriptableObject
{
	private static readonly string es2Identifier = "shortattenddata.dat";

	private static ShortAttendDataManager _instance;

	[SerializeField]
	private ShortAttendData[] _data = new ShortAttendData[0];

	public ShortAttendData[] data
	{
		get { return _data; }
	}

	public static ShortAttendDataManager instance
	{
		get { return LoadInstance(); }
	}

	private static ShortAttendDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "shortattenddata_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ShortAttendDataManager>(assetPath, "shortattenddata_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// The rewards of one popup by day: element i holds day i + 1 (null where the table has no
	/// row). The array covers the popup's due days and at least up to its last listed day.
	/// </summary>
	public ShortAttendData[] GetShortAttendanceData(ShortAttendPopup popup)
	{
		int dayCount = popup.dueDays;
		foreach (ShortAttendData row in _data)
		{
			if (row.popupCode == popup.popupCode && row.dayNo > dayCount)
			{
				dayCount = row.dayNo;
			}
		}

		ShortAttendData[] days = new ShortAttendData[dayCount];
		foreach (ShortAttendData row in _data)
		{
			if (row.popupCode == popup.popupCode && row.dayNo >= 1)
			{
				days[row.dayNo - 1] = row;
			}
		}

		return days;
	}

	/// <summary>
	/// Replaces the rows with the server's list; null entries are skipped. A null list leaves the
	/// rows as they are and returns false. Id columns arrive as hex text.
	/// </summary>
	public bool SetShortTermAttendanceData(List<ShortTermAttendanceDataInfo> infoList)
	{
		if (infoList == null)
		{
			return false;
		}

		List<ShortAttendData> rows = new List<ShortAttendData>();
		foreach (ShortTermAttendanceDataInfo info in infoList)
		{
			if (info == null)
			{
				continue;
			}

			ShortAttendData row = new ShortAttendData();
			row.popupCode = info.popup_code;
			row.dayNo = (byte)info.day_no;
			row.name = DataFunc.ConvertHexU32(info.name);
			row.desc = info.desc;
			row.resourceType = (byte)info.resource_type;
			row.resourceValue01 = DataFunc.ConvertHexU32(info.resource_value01);
			row.resourceValue02 = info.resource_value02;
			row.resourceValue03 = info.resource_value03;
			row.resourceValue04 = info.resource_value04;
			row.resourceValue05 = info.resource_value05;
			row.display = info.display;
			rows.Add(row);
		}

		_data = rows.ToArray();
		return true;
	}

	/// <summary>
	/// Returns the stored version, or -1 when nothing is stored; the stored rows replace the
	/// table's. Fields are read in SaveData's order and types.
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
			ShortAttendData[] rows = new ShortAttendData[dataCount];
			for (int i = 0; i < dataCount; ++i)
			{
				rows[i] = new ShortAttendData();
				rows[i].popupCode = reader.Read<int>();
				rows[i].dayNo = reader.Read<byte>();
				rows[i].name = reader.Read<int>();
				rows[i].desc = reader.Read<string>();
				rows[i].resourceType = reader.Read<byte>();
				rows[i].resourceValue01 = reader.Read<int>();
				rows[i].resourceValue02 = reader.Read<int>();
				rows[i].resourceValue03 = reader.Read<int>();
				rows[i].resourceValue04 = reader.Read<int>();
				rows[i].resourceValue05 = reader.Read<int>();
				rows[i].display = reader.Read<string>();
			}
			instance._data = rows;
			return version;
		}
	}

	/// <summary>
	/// Writes the version, the row count and each row's fields in column order.
	/// </summary>
	public static void SaveData(int version)
	{
		ShortAttendData[] rows = instance.data;

		using (ES2Writer writer = ES2Writer.Create(es2Identifier))
		{
			writer.Write(version);
			writer.Write(rows.Length);
			foreach (ShortAttendData row in rows)
			{
				writer.Write(row.popupCode);
				writer.Write(row.dayNo);
				writer.Write(row.name);
				writer.Write(row.desc);
				writer.Write(row.resourceType);
				writer.Write(row.resourceValue01);
				writer.Write(row.resourceValue02);
				writer.Write(row.resourceValue03);
				writer.Write(row.resourceValue04);
				writer.Write(row.resourceValue05);
				writer.Write(row.display);
			}
			writer.Save(false);
		}
	}

	public static ShortAttendData GetDataAtIndex(int index)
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
	public static ShortAttendData GetDataWithValue(int fieldNo, object value)
	{
		foreach (ShortAttendData record in instance.data)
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
		ShortAttendData[] records = instance.data;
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

		_data = UtilFunc.JsonDeserialize<ShortAttendData[]>(ES2.Load<string>(fileName));
	}

	public bool IsHaveDataCache()
	{
		return ES2.Exists(GetCacheFileName());
	}

	private string GetCacheFileName()
	{
		return "ShortAttendData_CN";
	}
}
