using System;

/// <summary>
/// 固定ステータス
/// </summary>
[System.Serializable]
public class SpecialOptionTable
{
    ///ランダムステータスID
    [UnityEngine.SerializeField]
    private int _randoptionId;
    ///スキルID
    [UnityEngine.SerializeField]
    private int _skillId;
    ///レベル
    [UnityEngine.SerializeField]
    private byte _level;

	/// <summary>
	/// ランダムステータスID
	/// </summary>
	public int randoptionId
	{
		get { return this._randoptionId; }
		set { this._randoptionId = value; }
	}

	/// <summary>
	/// スキルID
	/// </summary>
	public int skillId
	{
		get { return this._skillId; }
		set { this._skillId = value; }
	}

	/// <summary>
	/// レベル
	/// </summary>
	public byte level
	{
		get { return this._level; }
		set { this._level = value; }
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
		// Both IDs are hex text in the CSV; level is a decimal byte from 0 to 255.
		this.randoptionId = DataFunc.ConvertHexU32(reader.GetField(0));
		this.skillId = DataFunc.ConvertHexU32(reader.GetField(1));
		this.level = reader.GetField<byte> (2);
	}

	/// <summary>
	/// Indices must line up with the ReadData columns and the GetValueAtIndex cases.
	/// </summary>
	public const byte iRandoptionId = 0;
	public const byte iSkillId = 1;
	public const byte iLevel = 2;

    /// <summary>
    /// テーブルから指定したインデックスのデータを返します
    /// </summary>
    /// <returns>The value at index.</returns>
    /// <param name="index">Index.</param>
    public object GetValueAtIndex(int index)
    {
		//	インデックスから返す値を生成
        switch (index) {
        case iRandoptionId:
            return this.randoptionId;
        case iSkillId:
            return this.skillId;
        case iLevel:
            return this.level;
		}
		// Out-of-range index yields null, so the manager's string comparison throws.
		return null;
	}


	/// <summary>
	/// Copies to.
	/// </summary>
	/// <param name="other">Other.</param>
	public void CopyTo(SpecialOptionTable other)
	{
		other.randoptionId = this.randoptionId;
		other.skillId = this.skillId;
		other.level = this.level;
	}
}
