/*
 * Holds one row of a stage reward table: a stage id, a gold amount, a probability with a byte min
 * and max for several reward kinds, and two weight columns kept as raw text. ReadData fills a row
 * from the current CSV record. GetValueAtIndex exposes each field by its column number for the
 * managers' generic lookups. CopyTo duplicates a row into an existing instance. The i-constants
 * are the same numbers ReadData uses as column indexes, so all three methods must change together
 * whenever a column is added or moved.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class StageReward
{

	/// <summary>
	/// Column numbers for each field. For example, GetValueAtIndex(iCoinMin) returns coinMin, which
	/// ReadData took from column 9. Renumbering one constant without changing the matching GetField
	/// index makes value lookups return the wrong field.
	/// </summary>
	public const byte iStageId = 0;
	public const byte iAddGold = 1;
	public const byte iRubiProb = 2;
	public const byte iRubiMin = 3;
	public const byte iRubiMax = 4;
	public const byte iManastoneProb = 5;
	public const byte iManastoneMin = 6;
	public const byte iManastoneMax = 7;
	public const byte iCoinProb = 8;
	public const byte iCoinMin = 9;
	public const byte iCoinMax = 10;
	public const byte iRebirthcreatureProb = 11;
	public const byte iRebirthcreatureWeight = 12;
	public const byte iGeneProb = 13;
	public const byte iGeneWeight = 14;
	public const byte iGeneMin = 15;
	public const byte iGeneMax = 16;
	/// <summary>
	/// Serialized so Unity stores the row inside the manager asset; the public properties below
	/// only pass values through to these fields and check nothing.
	/// </summary>
	[SerializeField]
	private int _stageId;

	[SerializeField]
	private float _addGold;

	[SerializeField]
	private float _rubiProb;

	/// <summary>
	/// Min and max are separate bytes, and nothing here requires min to be at most max.
	/// </summary>
	[SerializeField]
	private byte _rubiMin;

	[SerializeField]
	private byte _rubiMax;

	[SerializeField]
	private float _manastoneProb;

	[SerializeField]
	private byte _manastoneMin;

	[SerializeField]
	private byte _manastoneMax;

	[SerializeField]
	private float _coinProb;

	[SerializeField]
	private byte _coinMin;

	[SerializeField]
	private byte _coinMax;

	[SerializeField]
	private float _rebirthcreatureProb;

	/// <summary>
	/// Weight columns are stored as the raw CSV text; this class never parses them.
	/// </summary>
	[SerializeField]
	private string _rebirthcreatureWeight;

	[SerializeField]
	private float _geneProb;

	[SerializeField]
	private string _geneWeight;

	[SerializeField]
	private byte _geneMin;

	[SerializeField]
	private byte _geneMax;

	public int stageId {
		get { return _stageId; }
		set { _stageId = value; }
	}

	public float addGold {
		get { return _addGold; }
		set { _addGold = value; }
	}

	public float rubiProb {
		get { return _rubiProb; }
		set { _rubiProb = value; }
	}

	public byte rubiMin {
		get { return _rubiMin; }
		set { _rubiMin = value; }
	}

	public byte rubiMax {
		get { return _rubiMax; }
		set { _rubiMax = value; }
	}

	public float manastoneProb {
		get { return _manastoneProb; }
		set { _manastoneProb = value; }
	}

	public byte manastoneMin {
		get { return _manastoneMin; }
		set { _manastoneMin = value; }
	}

	public byte manastoneMax {
		get { return _manastoneMax; }
		set { _manastoneMax = value; }
	}

	public float coinProb {
		get { return _coinProb; }
		set { _coinProb = value; }
	}

	public byte coinMin {
		get { return _coinMin; }
		set { _coinMin = value; }
	}

	public byte coinMax {
		get { return _coinMax; }
		set { _coinMax = value; }
	}

	public float rebirthcreatureProb {
		get { return _rebirthcreatureProb; }
		set { _rebirthcreatureProb = value; }
	}

	public string rebirthcreatureWeight {
		get { return _rebirthcreatureWeight; }
		set { _rebirthcreatureWeight = value; }
	}

	public float geneProb {
		get { return _geneProb; }
		set { _geneProb = value; }
	}

	public string geneWeight {
		get { return _geneWeight; }
		set { _geneWeight = value; }
	}

	public byte geneMin {
		get { return _geneMin; }
		set { _geneMin = value; }
	}

	public byte geneMax {
		get { return _geneMax; }
		set { _geneMax = value; }
	}

	/// <summary>
	/// Every field is left untouched when there is no reader or the record is empty, so a fresh
	/// instance keeps zeros and null strings. CsvHelper fails conversion on a byte column holding a
	/// value outside 0 to 255, or on non-numeric text, rather than wrapping the value.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()) {
			return;
		}

		// Unlike the other columns, the id is read as raw text and passed to
		// DataFunc.ConvertHexU32, so its accepted format is whatever that helper parses.
		stageId = DataFunc.ConvertHexU32(reader.GetField(0));
		addGold = reader.GetField<float>(1);
		rubiProb = reader.GetField<float>(2);
		rubiMin = reader.GetField<byte>(3);
		rubiMax = reader.GetField<byte>(4);
		manastoneProb = reader.GetField<float>(5);
		manastoneMin = reader.GetField<byte>(6);
		manastoneMax = reader.GetField<byte>(7);
		coinProb = reader.GetField<float>(8);
		coinMin = reader.GetField<byte>(9);
		coinMax = reader.GetField<byte>(10);
		rebirthcreatureProb = reader.GetField<float>(11);
		rebirthcreatureWeight = reader.GetField<string>(12);
		geneProb = reader.GetField<float>(13);
		geneWeight = reader.GetField<string>(14);
		geneMin = reader.GetField<byte>(15);
		geneMax = reader.GetField<byte>(16);
	}

	/// <summary>
	/// Returns the field as a boxed object, or null for an index outside 0 to 16. A byte field such
	/// as rubiMin comes back boxed as a byte, which is why the managers compare with ToString: the
	/// byte 5 and an int 5 both give "5".
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index) {
		case iStageId: return stageId;
		case iAddGold: return addGold;
		case iRubiProb: return rubiProb;
		case iRubiMin: return rubiMin;
		case iRubiMax: return rubiMax;
		case iManastoneProb: return manastoneProb;
		case iManastoneMin: return manastoneMin;
		case iManastoneMax: return manastoneMax;
		case iCoinProb: return coinProb;
		case iCoinMin: return coinMin;
		case iCoinMax: return coinMax;
		case iRebirthcreatureProb: return rebirthcreatureProb;
		case iRebirthcreatureWeight: return rebirthcreatureWeight;
		case iGeneProb: return geneProb;
		case iGeneWeight: return geneWeight;
		case iGeneMin: return geneMin;
		case iGeneMax: return geneMax;
		default: return null;
		}
	}

	/// <summary>
	/// Copies all seventeen fields into an instance the caller already holds; other must not be
	/// null, and nothing is allocated.
	/// </summary>
	public void CopyTo(StageReward other)
	{
		other.stageId = stageId;
		other.addGold = addGold;
		other.rubiProb = rubiProb;
		other.rubiMin = rubiMin;
		other.rubiMax = rubiMax;
		other.manastoneProb = manastoneProb;
		other.manastoneMin = manastoneMin;
		other.manastoneMax = manastoneMax;
		other.coinProb = coinProb;
		other.coinMin = coinMin;
		other.coinMax = coinMax;
		other.rebirthcreatureProb = rebirthcreatureProb;
		other.rebirthcreatureWeight = rebirthcreatureWeight;
		other.geneProb = geneProb;
		other.geneWeight = geneWeight;
		other.geneMin = geneMin;
		other.geneMax = geneMax;
	}
}
