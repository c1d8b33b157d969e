using UnityEngine;

/// <summary>
/// One tip with its string id and one link per language.
/// </summary>
[System.Serializable]
public class TipURL
{
	[SerializeField]
	private int					_tipNo;
	[SerializeField]
	private int					_tipStringid;
	[SerializeField]
	private string					_urlKorean;
	[SerializeField]
	private string					_urlEnglish;
	[SerializeField]
	private string					_urlChinese;
	[SerializeField]
	private string					_urlThai;
	public int tipNo
	{
		get { return _tipNo; }
		set { _tipNo = value; }
	}
	
	public int tipStringid
	{
		get { return _tipStringid; }
		set { _tipStringid = value; }
	}
	
	public string urlKorean
	{
		get { return _urlKorean; }
		set { _urlKorean = value; }
	}
	
	public string urlEnglish
	{
		get { return _urlEnglish; }
		set { _urlEnglish = value; }
	}
	
	public string urlChinese
	{
		get { return _urlChinese; }
		set { _urlChinese = value; }
	}
	
	public string urlThai
	{
		get { return _urlThai; }
		set { _urlThai = value; }
	}
	
	/// <summary>
	/// A missing reader or an empty record returns early. The number columns are read as plain
	/// ints, and the links are read as they stand.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		tipNo					= reader.GetField<int>(0);
		tipStringid					= reader.GetField<int>(1);
		urlKorean					= reader.GetField<string>(2);
		urlEnglish					= reader.GetField<string>(3);
		urlChinese					= reader.GetField<string>(4);
		urlThai					= reader.GetField<string>(5);
	}

	/// <summary>
	/// Column numbers for GetValueAtIndex and the lookups. They must stay in step with the CSV
	/// order.
	/// </summary>
	public const byte iTipNo	= 0;
	public const byte iTipStringid	= 1;
	public const byte iUrlKorean	= 2;
	public const byte iUrlEnglish	= 3;
	public const byte iUrlChinese	= 4;
	public const byte iUrlThai	= 5;
	
	/// <summary>
	/// Returns null for an index outside 0..5, or when a link cell was empty.
	/// </summary>
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return tipNo;
		case 1:	return tipStringid;
		case 2:	return urlKorean;
		case 3:	return urlEnglish;
		case 4:	return urlChinese;
		case 5:	return urlThai;
		}
		return null;
	}
	
	public void CopyTo(TipURL other)
	{
		other.tipNo = tipNo ;
		other.tipStringid = tipStringid ;
		other.urlKorean = urlKorean ;
		other.urlEnglish = urlEnglish ;
		other.urlChinese = urlChinese ;
		other.urlThai = urlThai ;
	}

}

public class TipURLManager : ScriptableObject {

	//-------------------------------------------------
	//These functions should be declared in each manager
	//-------------------------------------------------
	#region Instance
	static TipURLManager _instance = null;
	[SerializeField] private	TipURL[]	_data = new TipURL[0];
	public TipURL[] data
	{
		get { return _data; }
	}
	public static TipURLManager instance
	{
		get { return LoadInstance(); }
	} 
	
	private static TipURLManager LoadInstance()
	{
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "tipurl_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TipURLManager>(path, "tipurl_cn");
		}
		return _instance;
	}
	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TipURL GetData(int id)
	{
		foreach(TipURL data in instance.data)
		{	
			if (data.tipNo == id)
				return data;
		}
		return null;
	}
	
	public static TipURL GetDataAtIndex(int index)
	{
		if(index < 0 || index >= instance.data.Length)
			return null;
		return instance.data[index];
	}
	
	/// <summary>
	/// Matches on ToString text, so a link must equal the argument exactly, including case.
	/// </summary>
	public static TipURL GetDataWithValue(int fieldNo, object value)
	{
		foreach(TipURL data in instance.data)
		{
			object compareToValue = data.GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Skips null rows and returns -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TipURL[] list = instance.data;
		for(int i=0; i<list.Length; ++i)
		{
			if(list[i] == null) continue;
			object compareToValue = list[i].GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	#endregion
}
