/*
 * Holds one row of guide content: a title id, a strapline value and its order, and two content
 * blocks. Each block has an atlas and image name for content, an atlas and image name for a
 * character, and an integer content text value. ReadData, GetValueAtIndex and CopyTo follow the i*
 * column order: 0–2 hold the title and strapline fields, 3–7 the first block and 8–12 the second.
 * Every field is read by CsvHelper typed parsing, with no DataFunc conversion.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]

public class GuideDetail
{
	[SerializeField]
	private byte _titleId;
	public byte titleId{
		set {_titleId = value;}
		get {return _titleId;}
	}

	[SerializeField]
	private int _strapline;
	public int strapline{
		set {_strapline = value;}
		get {return _strapline;}
	}

	[SerializeField]
	private byte _straplineOrder;
	public byte straplineOrder{
		set {_straplineOrder = value;}
		get {return _straplineOrder;}
	}

	[SerializeField]
	private string _content1Atlas;
	public string content1Atlas{
		set {_content1Atlas = value;}
		get {return _content1Atlas;}
	}

	[SerializeField]
	private string _content1Img;
	public string content1Img{
		set {_content1Img = value;}
		get {return _content1Img;}
	}

	[SerializeField]
	private string _character1Atlas;
	public string character1Atlas{
		set {_character1Atlas = value;}
		get {return _character1Atlas;}
	}

	[SerializeField]
	private string _character1Img;
	public string character1Img{
		set {_character1Img = value;}
		get {return _character1Img;}
	}

	[SerializeField]
	private int _content1Text;
	public int content1Text{
		set {_content1Text = value;}
		get {return _content1Text;}
	}

	[SerializeField]
	private string _content2Atlas;
	public string content2Atlas{
		set {_content2Atlas = value;}
		get {return _content2Atlas;}
	}

	[SerializeField]
	private string _content2Img;
	public string content2Img{
		set {_content2Img = value;}
		get {return _content2Img;}
	}

	[SerializeField]
	private string _character2Atlas;
	public string character2Atlas{
		set {_character2Atlas = value;}
		get {return _character2Atlas;}
	}

	[SerializeField]
	private string _character2Img;
	public string character2Img{
		set {_character2Img = value;}
		get {return _character2Img;}
	}

	[SerializeField]
	private int _content2Text;
	public int content2Text{
		set {_content2Text = value;}
		get {return _content2Text;}
	}

	/// <summary>
	/// Positions 3–7 and 8–12 hold the same five fields in the same order. A block-2 position is
	/// therefore its block-1 counterpart plus 5; for example, iContent1Img is 4 and iContent2Img is
	/// 9.
	/// </summary>
	public const byte iTitleId = 0;
	public const byte iStrapline = 1;
	public const byte iStraplineOrder = 2;
	public const byte iContent1Atlas = 3;
	public const byte iContent1Img = 4;
	public const byte iCharacter1Atlas = 5;
	public const byte iCharacter1Img = 6;
	public const byte iContent1Text = 7;
	public const byte iContent2Atlas = 8;
	public const byte iContent2Img = 9;
	public const byte iCharacter2Atlas = 10;
	public const byte iCharacter2Img = 11;
	public const byte iContent2Text = 12;
	/// <summary>
	/// A null reader or an empty record returns with no field changed. titleId and straplineOrder
	/// are bytes, so negative cells or cells above 255 cannot be read into them. If a typed read
	/// throws, fields assigned before it keep their new values.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		titleId = reader.GetField<byte>(0);
		strapline = reader.GetField<int>(1);
		straplineOrder = reader.GetField<byte>(2);
		content1Atlas = reader.GetField<string>(3);
		content1Img = reader.GetField<string>(4);
		character1Atlas = reader.GetField<string>(5);
		character1Img = reader.GetField<string>(6);
		content1Text = reader.GetField<int>(7);
		content2Atlas = reader.GetField<string>(8);
		content2Img = reader.GetField<string>(9);
		character2Atlas = reader.GetField<string>(10);
		character2Img = reader.GetField<string>(11);
		content2Text = reader.GetField<int>(12);
	}

	/// <summary>
	/// Returns null outside 0–12. Byte fields come back boxed as byte, but they still compare equal
	/// by ToString to an int search value such as 3.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return titleId;
		case 1: return strapline;
		case 2: return straplineOrder;
		case 3: return content1Atlas;
		case 4: return content1Img;
		case 5: return character1Atlas;
		case 6: return character1Img;
		case 7: return content1Text;
		case 8: return content2Atlas;
		case 9: return content2Img;
		case 10: return character2Atlas;
		case 11: return character2Img;
		case 12: return content2Text;
		}
		return null;
	}

	/// <summary>
	/// Copies all thirteen columns, including both content blocks, into an existing row.
	/// </summary>
	public void CopyTo(GuideDetail other)
	{
		other.titleId = titleId;
		other.strapline = strapline;
		other.straplineOrder = straplineOrder;
		other.content1Atlas = content1Atlas;
		other.content1Img = content1Img;
		other.character1Atlas = character1Atlas;
		other.character1Img = character1Img;
		other.content1Text = content1Text;
		other.content2Atlas = content2Atlas;
		other.content2Img = content2Img;
		other.character2Atlas = character2Atlas;
		other.character2Img = character2Img;
		other.content2Text = content2Text;
	}
}
