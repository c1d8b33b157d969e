/*
 * Holds one row of a gene table: an id, a name and fifteen integer weights. ReadData fills the row
 * from the current CsvHelper record by column position. GetValueAtIndex returns any column by the
 * same position, and CopyTo copies every column into another row. The public i* constants name
 * those positions, so all three methods depend on one column order; adding or moving a column
 * means changing the three methods and the constants together.
 */
using UnityEngine;
using CsvHelper;

/// <summary>
/// Unity serializes the private fields marked [SerializeField], which lets an array of these rows
/// be stored inside a manager asset; the properties are plain pass-throughs over those fields.
/// </summary>
[System.Serializable]

public class GeneReward
{
	[SerializeField]
	private int _geneId;
	public int geneId{
		set {_geneId = value;}
		get {return _geneId;}
	}

	[SerializeField]
	private string _geneName;
	public string geneName{
		set {_geneName = value;}
		get {return _geneName;}
	}

	[SerializeField]
	private int _weight1;
	public int weight1{
		set {_weight1 = value;}
		get {return _weight1;}
	}

	[SerializeField]
	private int _weight2;
	public int weight2{
		set {_weight2 = value;}
		get {return _weight2;}
	}

	[SerializeField]
	private int _weight3;
	public int weight3{
		set {_weight3 = value;}
		get {return _weight3;}
	}

	[SerializeField]
	private int _weight4;
	public int weight4{
		set {_weight4 = value;}
		get {return _weight4;}
	}

	[SerializeField]
	private int _weight5;
	public int weight5{
		set {_weight5 = value;}
		get {return _weight5;}
	}

	[SerializeField]
	private int _weight6;
	public int weight6{
		set {_weight6 = value;}
		get {return _weight6;}
	}

	[SerializeField]
	private int _weight7;
	public int weight7{
		set {_weight7 = value;}
		get {return _weight7;}
	}

	[SerializeField]
	private int _weight8;
	public int weight8{
		set {_weight8 = value;}
		get {return _weight8;}
	}

	[SerializeField]
	private int _weight9;
	public int weight9{
		set {_weight9 = value;}
		get {return _weight9;}
	}

	[SerializeField]
	private int _weight10;
	public int weight10{
		set {_weight10 = value;}
		get {return _weight10;}
	}

	[SerializeField]
	private int _weight11;
	public int weight11{
		set {_weight11 = value;}
		get {return _weight11;}
	}

	[SerializeField]
	private int _weight12;
	public int weight12{
		set {_weight12 = value;}
		get {return _weight12;}
	}

	[SerializeField]
	private int _weight13;
	public int weight13{
		set {_weight13 = value;}
		get {return _weight13;}
	}

	[SerializeField]
	private int _weight14;
	public int weight14{
		set {_weight14 = value;}
		get {return _weight14;}
	}

	[SerializeField]
	private int _weight15;
	public int weight15{
		set {_weight15 = value;}
		get {return _weight15;}
	}

	/// <summary>
	/// Column positions shared by ReadData and GetValueAtIndex, for use as fieldNo in the manager
	/// lookups; for example, iWeight3 is 4, because the id and name take positions 0 and 1.
	/// </summary>
	public const byte iGeneId = 0;
	public const byte iGeneName = 1;
	public const byte iWeight1 = 2;
	public const byte iWeight2 = 3;
	public const byte iWeight3 = 4;
	public const byte iWeight4 = 5;
	public const byte iWeight5 = 6;
	public const byte iWeight6 = 7;
	public const byte iWeight7 = 8;
	public const byte iWeight8 = 9;
	public const byte iWeight9 = 10;
	public const byte iWeight10 = 11;
	public const byte iWeight11 = 12;
	public const byte iWeight12 = 13;
	public const byte iWeight13 = 14;
	public const byte iWeight14 = 15;
	public const byte iWeight15 = 16;
	/// <summary>
	/// A null reader or an empty record returns before any assignment, so the row keeps its
	/// previous or default values. Fields are set in column order, so if a typed read throws, the
	/// fields assigned before it keep their new values.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		// The id column is read as raw field text and passed through DataFunc.ConvertHexU32
		// instead of CsvHelper's typed GetField<int>.
		geneId = DataFunc.ConvertHexU32(reader.GetField(0));
		geneName = reader.GetField<string>(1);
		weight1 = reader.GetField<int>(2);
		weight2 = reader.GetField<int>(3);
		weight3 = reader.GetField<int>(4);
		weight4 = reader.GetField<int>(5);
		weight5 = reader.GetField<int>(6);
		weight6 = reader.GetField<int>(7);
		weight7 = reader.GetField<int>(8);
		weight8 = reader.GetField<int>(9);
		weight9 = reader.GetField<int>(10);
		weight10 = reader.GetField<int>(11);
		weight11 = reader.GetField<int>(12);
		weight12 = reader.GetField<int>(13);
		weight13 = reader.GetField<int>(14);
		weight14 = reader.GetField<int>(15);
		weight15 = reader.GetField<int>(16);
	}

	/// <summary>
	/// Returns the column at the given position as an object: ints are boxed as Int32 and the name
	/// is a string. Any index outside 0–16 returns null. The manager compares these results by
	/// ToString, so a weight of 7 matches a search value of 7 or "7".
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return geneId;
		case 1: return geneName;
		case 2: return weight1;
		case 3: return weight2;
		case 4: return weight3;
		case 5: return weight4;
		case 6: return weight5;
		case 7: return weight6;
		case 8: return weight7;
		case 9: return weight8;
		case 10: return weight9;
		case 11: return weight10;
		case 12: return weight11;
		case 13: return weight12;
		case 14: return weight13;
		case 15: return weight14;
		case 16: return weight15;
		}
		return null;
	}

	/// <summary>
	/// Overwrites every column of other with this row's values; other must already exist, since no
	/// new row is created.
	/// </summary>
	public void CopyTo(GeneReward other)
	{
		other.geneId = geneId;
		other.geneName = geneName;
		other.weight1 = weight1;
		other.weight2 = weight2;
		other.weight3 = weight3;
		other.weight4 = weight4;
		other.weight5 = weight5;
		other.weight6 = weight6;
		other.weight7 = weight7;
		other.weight8 = weight8;
		other.weight9 = weight9;
		other.weight10 = weight10;
		other.weight11 = weight11;
		other.weight12 = weight12;
		other.weight13 = weight13;
		other.weight14 = weight14;
		other.weight15 = weight15;
	}
}
