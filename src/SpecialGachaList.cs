using System;

/// <summary>
/// ガチャ装備セット
/// </summary>
[System.Serializable]
public class SpecialGachaList
{
    ///リスト番号
    [UnityEngine.SerializeField]
    private int _listNo;
    ///セット番号
    [UnityEngine.SerializeField]
    private int _setNo;
    ///装備カテゴリ
    [UnityEngine.SerializeField]
    private byte _equipCategory;

	/// <summary>
	/// リスト番号
	/// </summary>
	public int listNo
	{
		get { return this._listNo; }
		set { this._listNo = value; }
	}

	/// <summary>
	/// セット番号
	/// </summary>
	public int setNo
	{
		get { return this._setNo; }
		set { this._setNo = value; }
	}

	/// <summary>
	/// 装備カテゴリ
	/// </summary>
	public byte equipCategory
	{
		get { return this._equipCategory; }
		set { this._equipCategory = value; }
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
		// Columns are read by position as list number, set number and equipment category; category
		// must fit in a byte.
		this.listNo = reader.GetField<int> (0);
		this.setNo = reader.GetField<int> (1);
		this.equipCategory = reader.GetField<byte> (2);
	}

	/// <summary>
	/// These indices must match the ReadData order and the GetValueAtIndex cases.
	/// </summary>
	public const byte iListNo = 0;
	public const byte iSetNo = 1;
	public const byte iEquipCategory = 2;

    /// <summary>
    /// テーブルから指定したインデックスのデータを返します
    /// </summary>
    /// <returns>The value at index.</returns>
    /// <param name="index">Index.</param>
    public object GetValueAtIndex(int index)
    {
		//	インデックスから返す値を生成
        switch (index) {
        case iListNo:
            return this.listNo;
        case iSetNo:
            return this.setNo;
        case iEquipCategory:
            return this.equipCategory;
		}
		// An unknown index returns null, which makes the manager searches throw.
		return null;
	}


	/// <summary>
	/// Copies to.
	/// </summary>
	/// <param name="other">Other.</param>
	public void CopyTo(SpecialGachaList other)
	{
		other.listNo = this.listNo;
		other.setNo = this.setNo;
		other.equipCategory = this.equipCategory;
	}
}
