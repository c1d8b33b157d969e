/*
 * Defines one rune option row of twelve CSV columns and a lazily loaded singleton that serves an
 * array of these rows from the runeoption_cn asset. ReadData reads a row column by column,
 * GetValueAtIndex exposes it by column number and CopyTo copies it wholesale. The manager finds
 * rows by runeoptionId, by array position, or by comparing the text of one column with the text of
 * a given value. It can also write its array to an ES2 JSON cache and read it back.
 */
using System;
using UnityEngine;
using ProtoBuf;
using CsvHelper;

[System.Serializable]
public class RuneOption {

	/// <summary>
	/// Each constant is both the CSV column and the GetValueAtIndex case for its field. Pass these
	/// as fieldNo to the manager's text-matching lookups.
	/// </summary>
	public const byte iRuneoptionId = 0;
	public const byte iRuneoptiontype = 1;
	public const byte iConditionId = 2;
	public const byte iValueType = 3;
	public const byte iRuneGrade = 4;
	public const byte iRandoptionlpower = 5;
	public const byte iRuneSlot = 6;
	public const byte iFourthOnly = 7;
	public const byte iWeight = 8;
	public const byte iQuality = 9;
	public const byte iCombatpower = 10;
	public const byte iSort = 11;

	[SerializeField]
	private int _runeoptionId;
	public int runeoptionId {
		get {
			return _runeoptionId;
		}
		set {
			_runeoptionId = value;
		}
	}

	[SerializeField]
	private byte _runeoptiontype;
	public byte runeoptiontype {
		get {
			return _runeoptiontype;
		}
		set {
			_runeoptiontype = value;
		}
	}

	[SerializeField]
	private int _conditionId;
	public int conditionId {
		get {
			return _conditionId;
		}
		set {
			_conditionId = value;
		}
	}

	[SerializeField]
	private byte _valueType;
	public byte valueType {
		get {
			return _valueType;
		}
		set {
			_valueType = value;
		}
	}

	[SerializeField]
	private int _runeGrade;
	public int runeGrade {
		get {
			return _runeGrade;
		}
		set {
			_runeGrade = value;
		}
	}

	[SerializeField]
	private float _randoptionlpower;
	public float randoptionlpower {
		get {
			return _randoptionlpower;
		}
		set {
			_randoptionlpower = value;
		}
	}

	[SerializeField]
	private byte _runeSlot;
	public byte runeSlot {
		get {
			return _runeSlot;
		}
		set {
			_runeSlot = value;
		}
	}

	[SerializeField]
	private byte _fourthOnly;
	public byte fourthOnly {
		get {
			return _fourthOnly;
		}
		set {
			_fourthOnly = value;
		}
	}

	[SerializeField]
	private int _weight;
	public int weight {
		get {
			return _weight;
		}
		set {
			_weight = value;
		}
	}

	[SerializeField]
	private byte _quality;
	public byte quality {
		get {
			return _quality;
		}
		set {
			_quality = value;
		}
	}

	[SerializeField]
	private int _combatpower;
	public int combatpower {
		get {
			return _combatpower;
		}
		set {
			_combatpower = value;
		}
	}

	[SerializeField]
	private int _sort;
	public int sort {
		get {
			return _sort;
		}
		set {
			_sort = value;
		}
	}

	public void ReadData(CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		runeoptionId  = reader.GetField<int>(0);
		runeoptiontype  = reader.GetField<byte>(1);
		// conditionId is the only column read as raw text and converted through
		// DataFunc.ConvertHexU32; the others use typed GetField calls.
		conditionId  = DataFunc.ConvertHexU32(reader.GetField(2));
		valueType  = reader.GetField<byte>(3);
		runeGrade  = reader.GetField<int>(4);
		// randoptionlpower is the one float column, so it is the only field in this row that keeps
		// fractions.
		randoptionlpower  = reader.GetField<float>(5);
		runeSlot  = reader.GetField<byte>(6);
		fourthOnly  = reader.GetField<byte>(7);
		weight  = reader.GetField<int>(8);
		quality  = reader.GetField<byte>(9);
		combatpower  = reader.GetField<int>(10);
		sort  = reader.GetField<int>(11);
	}

	public System.Object GetValueAtIndex(int index) {
		switch(index) {
		case 0:
			return runeoptionId;
		case 1:
			return runeoptiontype;
		case 2:
			return conditionId;
		case 3:
			return valueType;
		case 4:
			return runeGrade;
		case 5:
			return randoptionlpower;
		case 6:
			return runeSlot;
		case 7:
			return fourthOnly;
		case 8:
			return weight;
		case 9:
			return quality;
		case 10:
			return combatpower;
		case 11:
			return sort;
		default:
			return null;
		}
	}

	public void CopyTo(RuneOption other) {
		other.runeoptionId = runeoptionId;
		other.runeoptiontype = runeoptiontype;
		other.conditionId = conditionId;
		other.valueType = valueType;
		other.runeGrade = runeGrade;
		other.randoptionlpower = randoptionlpower;
		other.runeSlot = runeSlot;
		other.fourthOnly = fourthOnly;
		other.weight = weight;
		other.quality = quality;
		other.combatpower = combatpower;
		other.sort = sort;
	}
}

public class RuneOptionManager : ScriptableObject {

	private static RuneOptionManager _instance;

	[SerializeField]
	private RuneOption[] _data = new RuneOption[0];
	public RuneOption[] data {
		get {
			return _data;
		}
	}

	public static RuneOptionManager instance {
		get {
			return LoadInstance();
		}
	}
	private static RuneOptionManager LoadInstance() {

		// Only a null _instance triggers a load. Every static lookup calls instance, so the first
		// lookup pays for loading the bundle.
		if (_instance == null) {
			// load datatable assets
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "runeoption_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<RuneOptionManager>(bundlePath, "runeoption_cn");
		}

		return _instance;
	}

	/// <summary>
	/// Scans linearly in array order. With duplicate runeoptionId values the earliest row wins, and
	/// an id found in no row yields null.
	/// </summary>
	public static RuneOption GetData(int id) {
		foreach (RuneOption data in instance.data) {
			if (data.runeoptionId == id) {
				return data;
			}
		}
		return null;
	}

	public static RuneOption GetDataAtIndex(int index) {
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	/// <summary>
	/// Returns the array's own row object, not a copy; use CopyTo to get an independent one.
	/// Matching is by text, so GetDataWithValue(RuneOption.iRuneSlot, 2) matches a row whose byte
	/// runeSlot is 2.
	/// </summary>
	public static RuneOption GetDataWithValue(int fieldNo, System.Object value) {
		foreach (RuneOption data in instance.data) {
			var key = data.GetValueAtIndex(fieldNo);
			if (key.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, System.Object value) {
		RuneOption[] list = instance.data;
		// Unlike the row-returning lookup, this loop skips null entries and reports a position,
		// returning -1 when nothing matches.
		for (int index = 0; index < list.Length; ++index) {
			if (list[index] == null) {
				continue;
			}
			var key = list[index].GetValueAtIndex(fieldNo);
			if (key.ToString() == value.ToString()) {
				return index;
			}
		}
		return -1;
	}

	/// <summary>
	/// Writes the current array, including any rows loaded from an earlier cache, under the
	/// RuneOption_CN key.
	/// </summary>
	public void SaveDataCache() {
		string json = UtilFunc.JsonSerialize(_data);
		string key = GetCacheFileName();
		ES2.Save<string>(json, key);
	}

	public void LoadDataCache() {
		string key = GetCacheFileName();
		if(ES2.Exists(key) == false) {
			return;
		}
		string json = ES2.Load<string>(key);
		// Swaps the whole array, so afterwards GetData and every other lookup see only the cached
		// rows.
		_data = UtilFunc.JsonDeserialize<RuneOption[]>(json);
	}

	public bool IsHaveDataCache() {
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	private string GetCacheFileName() {
		string filename = "RuneOption_CN";
		return filename;
	}
}

public class RuneOptionManager_CN : RuneOptionManager {}
