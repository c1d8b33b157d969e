/*
 * Holds one row of a hero score table: a grade byte plus eight float scores, one for each band of
 * hero levels. ReadData fills a row from a CSV record by column position, and GetValueAtIndex
 * reads the same columns back through the index constants. CopyTo duplicates a row. The static
 * GetHeroScore scans the rows in ExpeditionHeroScoreManager.instance.data for a matching grade and
 * picks the score column for the level's band of ten.
 */
using UnityEngine;
using System;

[Serializable]
public class ExpeditionHeroScore
{
    #region CONST

    /// <summary>
    /// Column indices shared by ReadData's field positions and GetValueAtIndex: grade is column 0
    /// and levelN is column N.
    /// </summary>
    public const byte iGrade = 0;
    public const byte iLevel1 = 1;
    public const byte iLevel2 = 2;
    public const byte iLevel3 = 3;
    public const byte iLevel4 = 4;
    public const byte iLevel5 = 5;
    public const byte iLevel6 = 6;
    public const byte iLevel7 = 7;
    public const byte iLevel8 = 8;
    #endregion
    [SerializeField]
    private byte _grade;

    [SerializeField]
    private float _level1;

    [SerializeField]
    private float _level2;

    [SerializeField]
    private float _level3;

    [SerializeField]
    private float _level4;

    [SerializeField]
    private float _level5;

    [SerializeField]
    private float _level6;

    [SerializeField]
    private float _level7;

    [SerializeField]
    private float _level8;

    #region GETTERS

    /// <summary>
    /// Returns from the first row whose grade matches. For level 25, the &lt;=9 and &lt;=19 tests
    /// fail and &lt;=29 succeeds, giving level3. Negative levels fall into level1, and 70 or above
    /// gives level8.
    /// </summary>
    public static float GetHeroScore(byte grade, int level)
    {
        foreach (var score in ExpeditionHeroScoreManager.instance.data)
        {
            if (score.grade != grade)
                continue;

            if (level <= 9)
                return score.level1;
            if (level <= 19)
                return score.level2;
            if (level <= 29)
                return score.level3;
            if (level <= 39)
                return score.level4;
            if (level <= 49)
                return score.level5;
            if (level <= 59)
                return score.level6;
            if (level <= 69)
                return score.level7;
            if (level >= 70)
                return score.level8;
        }
        // Reached only when no row has the requested grade, including when data is empty.
        return 0f;
    }
    #endregion

    #region PROPERTIES: getters and setters with *no additional code* in addition to setting the property's value

    public byte grade
    {
        get { return this._grade; }
        set { this._grade = value; }
    }

    public float level1
    {
        get { return this._level1; }
        set { this._level1 = value; }
    }

    public float level2
    {
        get { return this._level2; }
        set { this._level2 = value; }
    }

    public float level3
    {
        get { return this._level3; }
        set { this._level3 = value; }
    }

    public float level4
    {
        get { return this._level4; }
        set { this._level4 = value; }
    }

    public float level5
    {
        get { return this._level5; }
        set { this._level5 = value; }
    }

    public float level6
    {
        get { return this._level6; }
        set { this._level6 = value; }
    }

    public float level7
    {
        get { return this._level7; }
        set { this._level7 = value; }
    }

    public float level8
    {
        get { return this._level8; }
        set { this._level8 = value; }
    }

    #endregion

    #region UTILITY

    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record leaves every field at its previous value rather than
        // resetting it.
        if (reader == null || reader.IsRecordEmpty()) { return; }

        // Fields are read by position, so the CSV must hold the grade in column 0 and the eight
        // scores in columns 1 to 8.
        this.grade = reader.GetField<byte>(0);
        this.level1 = reader.GetField<float>(1);
        this.level2 = reader.GetField<float>(2);
        this.level3 = reader.GetField<float>(3);
        this.level4 = reader.GetField<float>(4);
        this.level5 = reader.GetField<float>(5);
        this.level6 = reader.GetField<float>(6);
        this.level7 = reader.GetField<float>(7);
        this.level8 = reader.GetField<float>(8);
    }

    /// <summary>
    /// Values come back boxed as object: a byte for index 0 and a float for indices 1 to 8. Any
    /// other index yields null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iGrade:
                return this.grade;

            case iLevel1:
                return this.level1;

            case iLevel2:
                return this.level2;

            case iLevel3:
                return this.level3;

            case iLevel4:
                return this.level4;

            case iLevel5:
                return this.level5;

            case iLevel6:
                return this.level6;

            case iLevel7:
                return this.level7;

            case iLevel8:
                return this.level8;
        }

        return null;
    }

    /// <summary>
    /// Overwrites all nine values on other. Passing null throws when the first assignment
    /// dereferences it.
    /// </summary>
    public void CopyTo(ExpeditionHeroScore other)
    {
        other.grade = this.grade;
        other.level1 = this.level1;
        other.level2 = this.level2;
        other.level3 = this.level3;
        other.level4 = this.level4;
        other.level5 = this.level5;
        other.level6 = this.level6;
        other.level7 = this.level7;
        other.level8 = this.level8;
    }
    #endregion
}
