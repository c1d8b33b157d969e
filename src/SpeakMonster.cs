/*
 * Holds one row of the creature speech table: which creature speaks, in which dungeon, under which
 * condition code, what it says, a time byte, and up to five tile names. ReadData fills the row
 * from one CSV record. GetValueAtIndex exposes each column by the same index as the i-constants so
 * that generic lookups can read it. CopyTo assigns every field onto another row.
 */
using System;

/// <summary>
/// 会話エントリー情報
/// </summary>
[System.Serializable]
public class SpeakMonster
{
    /// <summary>
    /// Creature id this row applies to; SpeakMonsterManager.AddData registers the row for each
    /// spawned character whose data id equals it.
    /// </summary>
    [UnityEngine.SerializeField]
    private int _creature;
    ///データID
    [UnityEngine.SerializeField]
    private int _dgId;
    ///タグ
    [UnityEngine.SerializeField]
    private string _tag;
    ///発言条件
    [UnityEngine.SerializeField]
    private byte _condition;
    ///発言
    [UnityEngine.SerializeField]
    private string _speak;
    ///発言時間
    [UnityEngine.SerializeField]
    private byte _time;
    ///発言場所（柵）
    [UnityEngine.SerializeField]
    private string _tile1;
    ///発言場所（柵）
    [UnityEngine.SerializeField]
    private string _tile2;
    ///発言場所（柵）
    [UnityEngine.SerializeField]
    private string _tile3;
    ///発言場所（柵）
    [UnityEngine.SerializeField]
    private string _tile4;
    ///発言場所（柵）
    [UnityEngine.SerializeField]
    private string _tile5;

	/// <summary>
	/// 状態変化のクリーチャー
	/// </summary>
	public int creature
	{
		get { return this._creature; }
		set { this._creature = value; }
	}

	/// <summary>
	/// データID
	/// </summary>
	public int dgId
	{
		get { return this._dgId; }
		set { this._dgId = value; }
	}

	/// <summary>
	/// タグ
	/// </summary>
	public string tag
	{
		get { return this._tag; }
		set { this._tag = value; }
	}

	/// <summary>
	/// 発言条件
	/// </summary>
	public byte condition
	{
		get { return this._condition; }
		set { this._condition = value; }
	}

	/// <summary>
	/// 発言
	/// </summary>
	public string speak
	{
		get { return this._speak; }
		set { this._speak = value; }
	}

	/// <summary>
	/// 発言時間
	/// </summary>
	public byte time
	{
		get { return this._time; }
		set { this._time = value; }
	}

	/// <summary>
	/// 発言場所（柵）
	/// </summary>
	public string tile1
	{
		get { return this._tile1; }
		set { this._tile1 = value; }
	}

	/// <summary>
	/// 発言場所（柵）
	/// </summary>
	public string tile2
	{
		get { return this._tile2; }
		set { this._tile2 = value; }
	}

	/// <summary>
	/// 発言場所（柵）
	/// </summary>
	public string tile3
	{
		get { return this._tile3; }
		set { this._tile3 = value; }
	}

	/// <summary>
	/// 発言場所（柵）
	/// </summary>
	public string tile4
	{
		get { return this._tile4; }
		set { this._tile4 = value; }
	}

	/// <summary>
	/// 発言場所（柵）
	/// </summary>
	public string tile5
	{
		get { return this._tile5; }
		set { this._tile5 = value; }
	}

	/// <summary>
	/// Readers the data.
	/// </summary>
	/// <param name="reader">Reader.</param>
	public void ReadData( CsvHelper.CsvReader reader )
	{
		//	レコードが空ならスルー
		if ( reader == null ||
		     reader.IsRecordEmpty() ) {
			// A null reader or an empty record leaves every field as it was, so a reused instance
			// keeps its previous values.
			return;
		}
		// The two id columns are read as raw field text and passed through DataFunc.ConvertHexU32
		// instead of GetField<int>, unlike the other columns.
		this.creature = DataFunc.ConvertHexU32(reader.GetField(0));
		this.dgId = DataFunc.ConvertHexU32(reader.GetField(1));
		this.tag = reader.GetField<string> (2);
		// Condition and time are read as bytes; SpeakMonsterManager later casts the condition byte
		// to its SpeakCondition enum, and time is passed to ShowSpeech along with speak.
		this.condition = reader.GetField<byte> (3);
		this.speak = reader.GetField<string> (4);
		this.time = reader.GetField<byte> (5);
		this.tile1 = reader.GetField<string> (6);
		this.tile2 = reader.GetField<string> (7);
		this.tile3 = reader.GetField<string> (8);
		this.tile4 = reader.GetField<string> (9);
		this.tile5 = reader.GetField<string> (10);
	}

	/// <summary>
	/// These indexes match the CSV column order in ReadData and the cases of GetValueAtIndex, so
	/// column 4 is both speak in the file and iSpeak in lookups.
	/// </summary>
	public const byte iCreature = 0;
	public const byte iDgId = 1;
	public const byte iTag = 2;
	public const byte iCondition = 3;
	public const byte iSpeak = 4;
	public const byte iTime = 5;
	public const byte iTile1 = 6;
	public const byte iTile2 = 7;
	public const byte iTile3 = 8;
	public const byte iTile4 = 9;
	public const byte iTile5 = 10;

    /// <summary>
    /// テーブルから指定したインデックスのデータを返します
    /// </summary>
    /// <returns>The value at index.</returns>
    /// <param name="index">Index.</param>
    public object GetValueAtIndex(int index)
    {
		//	インデックスから返す値を生成
        switch (index) {
        // Values come back boxed in their field types, so condition and time are bytes and the ids
        // are ints; callers compare them through ToString.
        case iCreature:
          return this.creature;
        case iDgId:
          return this.dgId;
        case iTag:
          return this.tag;
        case iCondition:
          return this.condition;
        case iSpeak:
          return this.speak;
        case iTime:
          return this.time;
        case iTile1:
          return this.tile1;
        case iTile2:
          return this.tile2;
        case iTile3:
          return this.tile3;
        case iTile4:
          return this.tile4;
        case iTile5:
          return this.tile5;
		}
		// Any index outside 0 to 10 yields null.
		return null;
	}


	/// <summary>
	/// Copies to.
	/// </summary>
	/// <param name="other">Other.</param>
	public void CopyTo(SpeakMonster other)
	{
		// All eleven fields are copied by plain assignment onto other, which must not be null.
		other.creature = this.creature;
		other.dgId = this.dgId;
		other.tag = this.tag;
		other.condition = this.condition;
		other.speak = this.speak;
		other.time = this.time;
		other.tile1 = this.tile1;
		other.tile2 = this.tile2;
		other.tile3 = this.tile3;
		other.tile4 = this.tile4;
		other.tile5 = this.tile5;
	}
}
