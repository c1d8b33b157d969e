/*
 * Holds one CashPriceTable record: a cashPrice column followed by eight columns named after
 * currency codes, some stored as int and some as float. ReadData parses them by column position,
 * GetValueAtIndex returns them by the same position, and CopyTo duplicates the record.
 */
using UnityEngine;

[System.Serializable]
public class CashPriceTable 
{
	/// <summary>
	/// The same constants, 0 to 8, serve as both CSV column positions and GetValueAtIndex keys.
	/// </summary>
	public const byte iCashPrice = 0;    //캐쉬가격CASH_PRICE
	public const byte iKrw = 1;    //KRWKRW
	public const byte iUsd = 2;    //USDUSD
	public const byte iUsd2 = 3;    //USD2USD2
	public const byte iJpy = 4;    //JPYJPY
	public const byte iCny = 5;    //CNYCNY
	public const byte iThb = 6;    //THBTHB
	public const byte iEur = 7;    //EUREUR
	public const byte iTwd = 8;    //TWDTWD
		
	[SerializeField]
	private int	 	_cashPrice;    //캐쉬가격CASH_PRICE
	[SerializeField]
	private int	 	_krw;    //KRWKRW
	[SerializeField]
	private float	 	_usd;    //USDUSD
	[SerializeField]
	private float	 	_usd2;    //USD2USD2
	[SerializeField]
	private int	 	_jpy;    //JPYJPY
	[SerializeField]
	private int	 	_cny;    //CNYCNY
	[SerializeField]
	private float	 	_thb;    //THBTHB
	[SerializeField]
	private float	 	_eur;    //EUREUR
	[SerializeField]
	private int	 	_twd;    //TWDTWD
	
	public int cashPrice { get{ return _cashPrice; } set{ _cashPrice = value; } }
	public int krw { get{ return _krw; } set{ _krw = value; } }
	public float usd { get{ return _usd; } set{ _usd = value; } }
	public float usd2 { get{ return _usd2; } set{ _usd2 = value; } }
	public int jpy { get{ return _jpy; } set{ _jpy = value; } }
	public int cny { get{ return _cny; } set{ _cny = value; } }
	public float thb { get{ return _thb; } set{ _thb = value; } }
	public float eur { get{ return _eur; } set{ _eur = value; } }
	public int twd { get{ return _twd; } set{ _twd = value; } }
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;
			
		cashPrice = reader.GetField<int>(iCashPrice);
		krw = reader.GetField<int>(iKrw);
		// usd, usd2, thb and eur are parsed as float and the rest as int, and GetValueAtIndex
		// boxes each value with that type.
		usd = reader.GetField<float>(iUsd);
		usd2 = reader.GetField<float>(iUsd2);
		jpy = reader.GetField<int>(iJpy);
		cny = reader.GetField<int>(iCny);
		thb = reader.GetField<float>(iThb);
		eur = reader.GetField<float>(iEur);
		twd = reader.GetField<int>(iTwd);
	}

	/// <summary>
	/// Because the boxed type follows the column, a search through the manager compares text: an
	/// int column holding 1100 matches both 1100 and "1100", while a float column matches only its
	/// own text form.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iCashPrice:	return cashPrice;    //캐쉬가격CASH_PRICE
			case iKrw:	return krw;    //KRWKRW
			case iUsd:	return usd;    //USDUSD
			case iUsd2:	return usd2;    //USD2USD2
			case iJpy:	return jpy;    //JPYJPY
			case iCny:	return cny;    //CNYCNY
			case iThb:	return thb;    //THBTHB
			case iEur:	return eur;    //EUREUR
			case iTwd:	return twd;    //TWDTWD
		}
		// An unknown index returns null.
		return null;
	}
		
	/// <summary>
	/// Copies every column into an existing other.
	/// </summary>
	public void CopyTo(CashPriceTable other)
	{
		other.cashPrice = cashPrice;    //캐쉬가격CASH_PRICE
		other.krw = krw;    //KRWKRW
		other.usd = usd;    //USDUSD
		other.usd2 = usd2;    //USD2USD2
		other.jpy = jpy;    //JPYJPY
		other.cny = cny;    //CNYCNY
		other.thb = thb;    //THBTHB
		other.eur = eur;    //EUREUR
		other.twd = twd;    //TWDTWD
	}
}
