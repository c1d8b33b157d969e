/*
 * Holds one row of a voice patch table: an id and one byte per language column. The iX constants
 * give each field's column, and ReadData, both index getters and CopyTo use them, so a new column
 * must be added to each. GetIntValueAtIndex returns the field widened to int, with -1 for an
 * unknown index. GetValueAtIndex returns the boxed byte, or null for an unknown index.
 */
using UnityEngine;

[System.Serializable]
public class VoicePatch
{
    /// <summary>
    /// Columns run from 0 to 8 with no gaps, so a language's value can be fetched by passing its
    /// constant to either index getter.
    /// </summary>
    public const byte iId = 0;
    public const byte iKorean = 1;
    public const byte iEnglish = 2;
    public const byte iJapanese = 3;
    public const byte iChinese = 4;
    public const byte iThai = 5;
    public const byte iGerman = 6;
    public const byte iSpanish = 7;
    public const byte iChineseCn = 8;

        
    // Column(0) id
    [SerializeField]
    private byte _id;
    public VoicePatch(){}
    // Column(1) korean
    [SerializeField]
    private byte _korean;
    // Column(2) english
    [SerializeField]
    private byte _english;
    // Column(3) japanese
    [SerializeField]
    private byte _japanese;
    // Column(4) chinese
    [SerializeField]
    private byte _chinese;
    // Column(5) thai
    [SerializeField]
    private byte _thai;
    // Column(6) german
    [SerializeField]
    private byte _german;
    // Column(7) spanish
    [SerializeField]
    private byte _spanish;
    // Column(8) chineseCn
    [SerializeField]
    private byte _chineseCn;

    /// <summary>
    /// Widens the byte field to int. For example, index 2 returns english.
    /// </summary>
    public int GetIntValueAtIndex( int index )
    {
        switch (index)
        {
            case iId:
                return id;
            case iKorean:
                return korean;
            case iEnglish:
                return english;
            case iJapanese:
                return japanese;
            case iChinese:
                return chinese;
            case iThai:
                return thai;
            case iGerman:
                return german;
            case iSpanish:
                return spanish;
            case iChineseCn:
                return chineseCn;
        }
        // A byte field holds only 0 to 255, so -1 can never be a stored value and always means the
        // index was unknown.
        return -1;
    }
    #region FIELD_PROPERTY
    public byte id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    public byte korean
    {
        get
        {
            return _korean;
        }
        set
        {
            _korean = value;
        }
    }
    public byte english
    {
        get
        {
            return _english;
        }
        set
        {
            _english = value;
        }
    }
    public byte japanese
    {
        get
        {
            return _japanese;
        }
        set
        {
            _japanese = value;
        }
    }
    public byte chinese
    {
        get
        {
            return _chinese;
        }
        set
        {
            _chinese = value;
        }
    }
    public byte thai
    {
        get
        {
            return _thai;
        }
        set
        {
            _thai = value;
        }
    }
    public byte german
    {
        get
        {
            return _german;
        }
        set
        {
            _german = value;
        }
    }
    public byte spanish
    {
        get
        {
            return _spanish;
        }
        set
        {
            _spanish = value;
        }
    }
    public byte chineseCn
    {
        get
        {
            return _chineseCn;
        }
        set
        {
            _chineseCn = value;
        }
    }
    #endregion


    /// <summary>
    /// Fills all nine fields from the current CSV record and does nothing when the reader is null
    /// or the record is empty.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        // Each column is read as a byte by position, so every value must fit in 0 to 255 and the
        // columns must follow the iX order.
        id = reader.GetField<byte>(iId);
        korean = reader.GetField<byte>(iKorean);
        english = reader.GetField<byte>(iEnglish);
        japanese = reader.GetField<byte>(iJapanese);
        chinese = reader.GetField<byte>(iChinese);
        thai = reader.GetField<byte>(iThai);
        german = reader.GetField<byte>(iGerman);
        spanish = reader.GetField<byte>(iSpanish);
        chineseCn = reader.GetField<byte>(iChineseCn);
    }
    /// <summary>
    /// Returns the field boxed as a byte. A stored 3 has the string form "3", so lookups that
    /// compare ToString results also match an int 3 or the string "3".
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iId:
                return id;
            case iKorean:
                return korean;
            case iEnglish:
                return english;
            case iJapanese:
                return japanese;
            case iChinese:
                return chinese;
            case iThai:
                return thai;
            case iGerman:
                return german;
            case iSpanish:
                return spanish;
            case iChineseCn:
                return chineseCn;
        }
        return null;
    }
    /// <summary>
    /// Copies all nine byte fields into other, which must not be null. The two objects share no
    /// state afterwards.
    /// </summary>
    public void CopyTo(VoicePatch other)
    {
        other.id = id;
        other.korean = korean;
        other.english = english;
        other.japanese = japanese;
        other.chinese = chinese;
        other.thai = thai;
        other.german = german;
        other.spanish = spanish;
        other.chineseCn = chineseCn;
    }
}
