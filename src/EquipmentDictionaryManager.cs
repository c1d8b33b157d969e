using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// The equipment dictionary: which equipment the player has ever owned, each with the book
/// entry the server gave it. The server reports new entries with the equipment they came with;
/// the whole list is kept in the user's save data between sessions.
/// </summary>
public class EquipmentDictionaryManager
{
	private const string SaveKey = "EquipmentDictionary";

	private static readonly EquipmentDictionaryManager _instance = new EquipmentDictionaryManager();
	public static EquipmentDictionaryManager instance
	{
		get { return _instance; }
	}

	/// <summary>Equipment id to its book entry.</summary>
	private readonly Dictionary<int, long> _dictionary = new Dictionary<int, long>();

	private EquipmentDictionaryManager()
	{
	}

	/// <summary>Adds an equipment (its code in hex) with its book entry.</summary>
	public void AddEquipmentDataID(string equipCode, long bookIndex)
	{
		_dictionary[DataFunc.ConvertHexU32(equipCode)] = bookIndex;
	}

	/// <summary>The number of book entries held.</summary>
	public long count
	{
		get { return _dictionary.Count; }
	}

	/// <summary>The lowest book entry held, -1 for none.</summary>
	public long firstBookIndex
	{
		get { return _dictionary.Count == 0 ? -1L : _dictionary.Values.Min(); }
	}

	/// <summary>The highest book entry held, -1 for none.</summary>
	public long lastBookIndex
	{
		get { return _dictionary.Count == 0 ? -1L : _dictionary.Values.Max(); }
	}

	public bool isContain(int equipId)
	{
		return _dictionary.ContainsKey(equipId);
	}

	/// <summary>The book entry of an equipment in the dictionary, -1 if it is not in it.</summary>
	public long GetDictionary(int equipId)
	{
		long bookIndex;
		return _dictionary.TryGetValue(equipId, out bookIndex) ? bookIndex : -1L;
	}

	/// <summary>Saves the list as "id:entry" pairs joined by commas.</summary>
	public void SaveEquipmentDictionary()
	{
		StringBuilder saveData = new StringBuilder();
		foreach (KeyValuePair<int, long> pair in _dictionary)
		{
			if (saveData.Length > 0)
			{
				saveData.Append(',');
			}
			saveData.Append(pair.Key).Append(':').Append(pair.Value);
		}
		ES2.Save(saveData.ToString(), GetSavePath());
	}

	public void LoadEquipmentDictionary()
	{
		_dictionary.Clear();
		string path = GetSavePath();
		if (ES2.Exists(path) == false)
		{
			return;
		}
		string loadData = ES2.Load<string>(path);
		if (string.IsNullOrEmpty(loadData))
		{
			return;
		}
		foreach (string entry in loadData.Split(','))
		{
			string[] pair = entry.Split(':');
			_dictionary[int.Parse(pair[0])] = long.Parse(pair[1]);
		}
	}

	private static string GetSavePath()
	{
		return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, SaveKey);
	}
}
