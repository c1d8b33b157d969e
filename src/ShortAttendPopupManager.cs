using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The short-term attendance popups (one row per campaign, by popup code). The rows come from the
/// datatable bundle and are replaced by the server's list when it sends a newer version, which
/// SaveData keeps on the device and LoadData reads back at the next request.
/// </summary>
public class ShortAttendPopupManager : ScriptableObject
{
	private static readonly string es2Identifier = "shortattendpopup.dat";

	private static ShortAttendPopupManager _instance;

	[SerializeField]
	private ShortAttendPopup[] _data = new ShortAttendPopup[0];

	public ShortAttendPopup[] data
	{
		get { return _data; }
	}

	public static ShortAttendPopupManager instance
	{
		get { return LoadInstance(); }
	}

	private static ShortAttendPopupManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "shortattendpopup_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ShortAttendPopupManager>(assetPath, "shortattendpopup_cn", false);
		}

		return _instance;
	}

	/// <summary>
	/// The popup row of the popup code, or null.
	/// </summary>
	public ShortAttendPopup GetDataWithDay(int popupCode)
	{
		foreach (ShortAttendPopup row in _data)
		{
			if (row != null && row.popupCode == popupCode)
			{
				return row;
			}
		}

		return null;
	}

	/// <summary>
	/// Replaces the rows with the server's list; null entries are skipped. A null list leaves the
	/// rows as they are and returns false. String id columns arrive as hex text.
	/// </summary>
	public bool SetShortTermAttendanceData(List<ShortTermAttendancePopupInfo> infoList)
	{
		if (infoList == null)
		{
			return false;
		}

		List<ShortAttendPopup> rows = new List<ShortAttendPopup>();
		foreach (ShortTermAttendancePopupInfo info in infoList)
		{
			if (info == null)
			{
				continue;
			}

			ShortAttendPopup row = new ShortAttendPopup();
			row.target = (byte)info.target;
			row.popupCode = info.popup_code;
			row.startDate = info.start_date;
			row.endDate = info.end_date;
			row.rewardEndDate = info.reward_end_date;
			row.absenceIgnore = (byte)info.absence_ignore;
			row.dueDays = (byte)info.due_days;
			row.dueEnds = (byte)info.due_ends;
			row.lastlogin = info.lastlogin;
			row.popupTitle = DataFunc.ConvertHexU32(info.popup_title);
			row.popupDesc = DataFunc.ConvertHexU32(info.popup_desc);
			row.popupWarning = DataFunc.ConvertHexU32(info.popup_warning);
			rows.Add(row);
		}

		_data = rows.ToArray();
		return true;
	}

	/// <summary>
	/// Returns the stored version (the server sends a newer list only when its version differs), or
	/// -1 when nothing is stored; the stored rows, with the rewards stored beside them, replace the
	/// tables'. Fields are read in SaveData's order and types.
	/// </summary>
	public static int LoadData()
	{
		if (!ES2.Exists(es2Identifier) || ShortAttendDataManager.LoadData() < 0)
		{
			return -1;
		}

		using (ES2Reader reader = ES2Reader.Create(es2Identifier))
		{
			int version = reader.Read<int>();
			int dataCount = reader.Read<int>();
			ShortAttendPopup[] rows = new ShortAttendPopup[dataCount];
			for (int i = 0; i < dataCount; ++i)
			{
				rows[i] = new ShortAttendPopup();
				rows[i].target = reader.Read<byte>();
				rows[i].popupCode = reader.Read<int>();
				rows[i].startDate = reader.Read<string>();
				rows[i].endDate = reader.Read<string>();
				rows[i].rewardEndDate = reader.Read<string>();
				rows[i].absenceIgnore = reader.Read<byte>();
				rows[i].dueDays = reader.Read<byte>();
				rows[i].dueEnds = reader.Read<byte>();
				rows[i].lastlogin = reader.Read<string>();
				rows[i].popupTitle = reader.Read<int>();
				rows[i].popupDesc = reader.Read<int>();
				rows[i].popupWarning = reader.Read<int>();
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
		ShortAttendPopup[] rows = instance.data;

		using (ES2Writer writer = ES2Writer.Create(es2Identifier))
		{
			writer.Write(version);
			writer.Write(rows.Length);
			foreach (ShortAttendPopup row in rows)
			{
				writer.Write(row.target);
				writer.Write(row.popupCode);
				writer.Write(row.startDate);
				writer.Write(row.endDate);
				writer.Write(row.rewardEndDate);
				writer.Write(row.absenceIgnore);
				writer.Write(row.dueDays);
				writer.Write(row.dueEnds);
				writer.Write(row.lastlogin);
				writer.Write(row.popupTitle);
				writer.Write(row.popupDesc);
				writer.Write(row.popupWarning);
			}
			writer.Save(false);
		}
	}
}
