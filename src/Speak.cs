using System;

/// <summary>
/// 会話エントリー情報
/// </summary>
[System.Serializable]
public class Speak
{
    ///クリーチャーNo
    [UnityEngine.SerializeField]
    private int _creatureNo;
    ///クリーチャー表示名
    [UnityEngine.SerializeField]
    private string _creatureSpeak;
    ///スピークボイス
    [UnityEngine.SerializeField]
    private string _speakVoice;

	/// <summary>
	/// クリーチャーNo（ID）
	/// </summary>
	public int creatureNo
	{
		get { return this._creatureNo; }
		set { this._creatureNo = value; }
	}

	/// <summary>
	/// クリーチャー表示名
	/// </summary>
	public string creatureSpeak
	{
		get { return this._creatureSpeak; }
		set { this._creatureSpeak = value; }
	}

	/// <summary>
	/// スピークボイス
	/// </summary>
	public string speakVoice
	{
		get { return this._speakVoice; }
		set { this._speakVoice = value; }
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
			return;
		}
		// Columns are read by position, so the CSV must keep the order creature number, speech
		// text, voice; a missing column makes GetField throw.
		this.creatureNo = reader.GetField<int> (0);
		this.creatureSpeak = reader.GetField<string> (1);
		this.speakVoice = reader.GetField<string> (2);
	}

	/// <summary>
	/// These indices must match the column positions read in ReadData and the cases in
	/// GetValueAtIndex; the search helpers pass them as field numbers.
	/// </summary>
	public const byte iCreatureNo = 0;
	public const byte iCreatureSpeak = 1;
	public const byte iSpeakVoice = 2;

    /// <summary>
    /// テーブルから指定したインデックスのデータを返します
    /// </summary>
    /// <returns>The value at index.</returns>
    /// <param name="index">Index.</param>
    public object GetValueAtIndex(int index)
    {
		//	インデックスから返す値を生成
        switch (index) {
        case iCreatureNo:
            return this.creatureNo;
        case iCreatureSpeak:
            return this.creatureSpeak;
        case iSpeakVoice:
            return this.speakVoice;
		}
		// Any index outside 0 to 2 returns null, and the manager searches call ToString on the
		// result, so an unknown field number throws there.
		return null;
	}


	/// <summary>
	/// Copies to.
	/// </summary>
	/// <param name="other">Other.</param>
	public void CopyTo(Speak other)
	{
		// Copies field by field into an existing object; other must not be null.
		other.creatureNo = this.creatureNo;
		other.creatureSpeak = this.creatureSpeak;
		other.speakVoice = this.speakVoice;
	}
}
