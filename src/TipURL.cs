/*
 * Holds a tip number, a string id and one link per language, read from six CSV columns and exposed
 * by column number. The partial TipURLManager adds a GetData lookup keyed on the tip number over
 * its singleton's data array.
 */
using UnityEngine;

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
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		// Both numeric columns use CsvHelper's int conversion, and the four link columns are read
		// as strings as they stand.
		tipNo					= reader.GetField<int>(0);
		tipStringid					= reader.GetField<int>(1);
		urlKorean					= reader.GetField<string>(2);
		urlEnglish					= reader.GetField<string>(3);
		urlChinese					= reader.GetField<string>(4);
		urlThai					= reader.GetField<string>(5);
	}

	public const byte iTipNo	= 0;
	public const byte iTipStringid	= 1;
	public const byte iUrlKorean	= 2;
	public const byte iUrlEnglish	= 3;
	public const byte iUrlChinese	= 4;
	public const byte iUrlThai	= 5;
	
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
		// Indexes outside 0–5 return null.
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

public partial class TipURLManager : ScriptableObject {

	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TipURL GetData(int id)
	{
		// A linear scan returns the first row whose tipNo equals id, so with duplicate tip numbers
		// the earlier row wins. The method returns null when nothing matches.
		foreach(TipURL data in instance.data)
		{	
			if (data.tipNo == id)
				return data;
		}
		return null;
	}
}
