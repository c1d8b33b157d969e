/*
 * Defines ExpeditionReward, one row of a reward table with 24 columns, and
 * ExpeditionRewardManager, which holds the rows loaded from the expeditionreward_cn asset bundle.
 * ReadData fills a row from a CSV record, where each iXxx constant is the column index of its
 * field. GetValueAtIndex returns the same fields by the same indices, so the manager can search
 * any column generically. The manager is created lazily on first use of instance and kept in a
 * static field. Lookups by region id, array index or column value all scan its data array in
 * order, and the rows can be written to and read back from a JSON cache stored by ES2.
 */
using System;
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class ExpeditionReward
{
	/// <summary>
	/// Column indices into the CSV record; GetValueAtIndex uses the same numbers, so a change here
	/// must be matched there.
	/// </summary>
	public const byte iRegionId = 0;							//地区Id
	public const byte iTime = 1;								//探险时间
	public const byte iGold = 2;								//奖励金币
	public const byte iExp = 3;									//奖励角色经验
	public const byte iLordexp = 4;								//奖励君主经验
	public const byte iLuckyProb = 5;							//幸运物品爆率
	public const byte iCashProb = 6;							//道具货币概率
	public const byte iCashMin = 7;								//道具货币最小数量
	public const byte iCashMax = 8;								//道具货币最大数量
	public const byte iManastone = 9;							//魔晶石概率
	public const byte iManastoneMin = 10;						//魔晶石最小数量
	public const byte iManastoneMax = 11;						//魔晶石最大数量
	public const byte iCoinProb = 12;							//代币玉概率
	public const byte iCoinMin = 13;							//代币玉最小值
	public const byte iCoinMax = 14;							//代币玉最大值
	public const byte iGeneProb = 15;							//情报概率
	public const byte iGeneId = 16;								//情报id
	public const byte iGeneMin = 17;							//情报数量最小值
	public const byte iGeneMax = 18;							//情报数量最大值
	public const byte iItemProb = 19;							//道具概率
	public const byte iItemId = 20;								//道具id
	public const byte iItemMin = 21;							//道具数量最小值
	public const byte iItemMax = 22;							//道具数量最大值
	public const byte iIcon = 23;								//图标
	[SerializeField]
	private int _regionId = 0;
	[SerializeField]
	private int _time = 0;
	[SerializeField]
	private int _gold = 0;
	[SerializeField]
	private int _exp = 0;
	[SerializeField]
	private int _lordexp = 0;
	[SerializeField]
	private float _luckyProb = 0;
	[SerializeField]
	private float _cashProb = 0;
	/// <summary>
	/// The min and max counts are bytes, so table values must stay within 0 to 255.
	/// </summary>
	[SerializeField]
	private byte _cashMin = 0;
	[SerializeField]
	private byte _cashMax = 0;
	[SerializeField]
	private float _manastone = 0;
	[SerializeField]
	private byte _manastoneMin = 0;
	[SerializeField]
	private byte _manastoneMax = 0;
	[SerializeField]
	private float _coinProb = 0;
	[SerializeField]
	private byte _coinMin = 0;
	[SerializeField]
	private byte _coinMax = 0;
	/// <summary>
	/// geneProb and itemProb are bytes while the other probabilities are floats, so these two hold
	/// only whole numbers from 0 to 255.
	/// </summary>
	[SerializeField]
	private byte _geneProb = 0;
	[SerializeField]
	private int _geneId = 0;
	[SerializeField]
	private byte _geneMin = 0;
	[SerializeField]
	private byte _geneMax = 0;
	[SerializeField]
	private byte _itemProb = 0;
	[SerializeField]
	private int _itemId = 0;
	[SerializeField]
	private byte _itemMin = 0;
	[SerializeField]
	private byte _itemMax = 0;
	[SerializeField]
	private string _icon;

	public int regionId { get { return _regionId; } set { _regionId = value; } }
	public int time { get { return _time; } set { _time = value; } }
	public int gold { get { return _gold; } set { _gold = value; } }
	public int exp { get { return _exp; } set { _exp = value; } }
	public int lordexp { get { return _lordexp; } set { _lordexp = value; } }
	public float luckyProb { get { return _luckyProb; } set { _luckyProb = value; } }
	public float cashProb { get { return _cashProb; } set { _cashProb = value; } }
	public byte cashMin { get { return _cashMin; } set { _cashMin = value; } }
	public byte cashMax { get { return _cashMax; } set { _cashMax = value; } }
	public float manastone { get { return _manastone; } set { _manastone = value; } }
	public byte manastoneMin { get { return _manastoneMin; } set { _manastoneMin = value; } }
	public byte manastoneMax { get { return _manastoneMax; } set { _manastoneMax = value; } }
	public float coinProb { get { return _coinProb; } set { _coinProb = value; } }
	public byte coinMin { get { return _coinMin; } set { _coinMin = value; } }
	public byte coinMax { get { return _coinMax; } set { _coinMax = value; } }
	public byte geneProb { get { return _geneProb; } set { _geneProb = value; } }
	public int geneId { get { return _geneId; } set { _geneId = value; } }
	public byte geneMin { get { return _geneMin; } set { _geneMin = value; } }
	public byte geneMax { get { return _geneMax; } set { _geneMax = value; } }
	public byte itemProb { get { return _itemProb; } set { _itemProb = value; } }
	public int itemId { get { return _itemId; } set { _itemId = value; } }
	public byte itemMin { get { return _itemMin; } set { _itemMin = value; } }
	public byte itemMax { get { return _itemMax; } set { _itemMax = value; } }
	public string icon { get { return _icon; } set { _icon = value; } }

	/// <summary>
	/// Fills this row from the current CSV record; a null reader or an empty record returns at once
	/// and leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		
		// Id columns are read as raw text and passed to DataFunc.ConvertHexU32 rather than through
		// a typed GetField read; the other columns use CsvHelper's typed conversion.
		regionId = DataFunc.ConvertHexU32(reader.GetField(iRegionId));
		time = reader.GetField<int>(iTime);
		gold = reader.GetField<int>(iGold);
		exp = reader.GetField<int>(iExp);
		lordexp = reader.GetField<int>(iLordexp);
		luckyProb = reader.GetField<float>(iLuckyProb);
		cashProb = reader.GetField<float>(iCashProb);
		cashMin = reader.GetField<byte>(iCashMin);
		cashMax = reader.GetField<byte>(iCashMax);
		manastone = reader.GetField<float>(iManastone);
		manastoneMin = reader.GetField<byte>(iManastoneMin);
		manastoneMax = reader.GetField<byte>(iManastoneMax);
		coinProb = reader.GetField<float>(iCoinProb);
		coinMin = reader.GetField<byte>(iCoinMin);
		coinMax = reader.GetField<byte>(iCoinMax);
		geneProb = reader.GetField<byte>(iGeneProb);
		geneId = DataFunc.ConvertHexU32(reader.GetField(iGeneId));
		geneMin = reader.GetField<byte>(iGeneMin);
		geneMax = reader.GetField<byte>(iGeneMax);
		itemProb = reader.GetField<byte>(iItemProb);
		itemId = DataFunc.ConvertHexU32(reader.GetField(iItemId));
		itemMin = reader.GetField<byte>(iItemMin);
		itemMax = reader.GetField<byte>(iItemMax);
		icon = reader.GetField<string>(iIcon);
	}
	
	/// <summary>
	/// Returns the field whose iXxx constant equals index, boxed as object; for example, index 2
	/// gives gold as a boxed int. Indices outside 0 to 23 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return regionId;
			case 1: return time;
			case 2: return gold;
			case 3: return exp;
			case 4: return lordexp;
			case 5: return luckyProb;
			case 6: return cashProb;
			case 7: return cashMin;
			case 8: return cashMax;
			case 9: return manastone;
			case 10: return manastoneMin;
			case 11: return manastoneMax;
			case 12: return coinProb;
			case 13: return coinMin;
			case 14: return coinMax;
			case 15: return geneProb;
			case 16: return geneId;
			case 17: return geneMin;
			case 18: return geneMax;
			case 19: return itemProb;
			case 20: return itemId;
			case 21: return itemMin;
			case 22: return itemMax;
			case 23: return icon;
		}
		return null;
	}

	/// <summary>
	/// Overwrites all 24 fields of other with this row's values, one assignment each.
	/// </summary>
	public void CopyTo(ExpeditionReward other)
	{
		other.regionId = this.regionId;
		other.time = this.time;
		other.gold = this.gold;
		other.exp = this.exp;
		other.lordexp = this.lordexp;
		other.luckyProb = this.luckyProb;
		other.cashProb = this.cashProb;
		other.cashMin = this.cashMin;
		other.cashMax = this.cashMax;
		other.manastone = this.manastone;
		other.manastoneMin = this.manastoneMin;
		other.manastoneMax = this.manastoneMax;
		other.coinProb = this.coinProb;
		other.coinMin = this.coinMin;
		other.coinMax = this.coinMax;
		other.geneProb = this.geneProb;
		other.geneId = this.geneId;
		other.geneMin = this.geneMin;
		other.geneMax = this.geneMax;
		other.itemProb = this.itemProb;
		other.itemId = this.itemId;
		other.itemMin = this.itemMin;
		other.itemMax = this.itemMax;
		other.icon = this.icon;
	}
}

public class ExpeditionRewardManager : ScriptableObject {

	/// <summary>
	/// Cached shared instance; null until the first load that succeeds.
	/// </summary>
	private static ExpeditionRewardManager _instance;
	
	[SerializeField]
	private ExpeditionReward[] _data = new ExpeditionReward[0];
	
	public ExpeditionReward[] data { get { return _data; } }
	
	public static ExpeditionRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// If the bundle load returns null, the field stays null and the next call tries again.
	/// </summary>
	private static ExpeditionRewardManager LoadInstance()
	{
		if(_instance == null)
		{
			string bundle_path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "expeditionreward_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionRewardManager>(bundle_path, "expeditionreward_cn", false);
		}
		return _instance;
	}
	
	/// <summary>
	/// Returns the first row whose regionId equals id, or null; if region ids repeat, later rows
	/// with the same id are never returned.
	/// </summary>
	public static ExpeditionReward GetData(int id)
	{
		foreach(ExpeditionReward item in instance.data)
		{
			if(item.regionId == id)
				return item;
		}
		
		return null;
	}
	
	/// <summary>
	/// Bounds-checked access: a negative or past-the-end index gives null instead of throwing.
	/// </summary>
	public static ExpeditionReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	/// <summary>
	/// Compares string forms, so the value's type need not match: with fieldNo iGold (2), a boxed
	/// int 100 and the string "100" both match a row whose gold is 100. Returns the first match in
	/// array order.
	/// </summary>
	public static ExpeditionReward GetDataWithValue(int fieldNo, object value)
	{
		foreach(ExpeditionReward item in instance.data)
		{
			object v = item.GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return item;
		}
		
		return null;
	}
	
	/// <summary>
	/// Works like GetDataWithValue but returns the array position, skips null entries, and returns
	/// -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ExpeditionReward[] datas = instance.data;
		for(int i = 0; i < datas.Length; i++)
		{
			if(datas[i] == null) continue;
			object v = datas[i].GetValueAtIndex(fieldNo);
			if(v.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Serializes the whole row array to JSON and stores it with ES2 under the fixed cache name,
	/// replacing any earlier save.
	/// </summary>
	public void SaveDataCache()
	{
		string save_string = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		ES2.Save(save_string, filename);
	}
	
	/// <summary>
	/// Replaces the loaded rows with the cached ones; when no cache exists, the current data is
	/// kept.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(!ES2.Exists(filename)) return;
		string load_string = ES2.Load<string>(filename);
		_data = UtilFunc.JsonDeserialize<ExpeditionReward[]>(load_string);
	}

	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	/// <summary>
	/// A fixed key, so Save, Load and IsHaveDataCache all address the same ES2 entry.
	/// </summary>
	private string GetCacheFileName()
	{
		string filename = "ExpeditionReward_CN";
		return filename;
	}
}
