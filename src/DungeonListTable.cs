/*
 * Holds one 14-column row of a dungeon list table. ReadData fills the fields from CSV columns
 * 0–13, GetValueAtIndex returns them boxed by column number, and CopyTo writes all 14 into another
 * instance. Most columns are kept as strings. dgId and the reward icon columns at 6 and 7 are ints
 * produced by DataFunc.ConvertHexU32. Column order is fixed both by the literal indices in
 * ReadData and by the constants the switch uses, so the two must change together.
 */
using CsvHelper;
using System;
using UnityEngine;

[Serializable]
public class DungeonListTable
{ 	// 0: ID, 1: 던전명, 2: 던전 선택용 이미지, 3: 골드보상아이콘, 4: 마나석보상아이콘, 5: 골렘보상아이콘, 6: 쿠쿠보상아이콘, 7: 직업진화재료보상아이콘, 8: 진화재료보상초급아이콘, 9: 진화재료보상중급아이콘, 10: 진화재료보상상급아이콘, 11: 강화재료보상초급아이콘, 12: 강화재료보상중급아이콘, 13: 강화재료보상상급아이콘

    /// <summary>
    /// Column numbers 0–13 used as case labels in GetValueAtIndex. ReadData uses the same numbers
    /// as literals.
    /// </summary>
    public const byte iDgId = 0;
    public const byte iDgName = 1;
    public const byte iDungeonlistimage = 2;
    public const byte iRewardiconGold = 3;
    public const byte iRewardiconManastone = 4;
    public const byte iRewardiconGolem = 5;
    public const byte iRewardiconCucu = 6;
    public const byte iRewardiconGene = 7;
    public const byte iRewardiconOri = 8;
    public const byte iRewardiconAda = 9;
    public const byte iRewardiconMth = 10;
    public const byte iRewardiconSmelt = 11;
    public const byte iRewardiconSphinx = 12;
    public const byte iRewardiconRune = 13;

    /// <summary>
    /// SerializeField makes Unity store these private fields. Each property below passes straight
    /// through to one of them.
    /// </summary>
    [SerializeField] int _dgId;
    [SerializeField] string _dgName;
    [SerializeField] string _dungeonlistimage;
    [SerializeField] string _rewardiconGold;
    [SerializeField] string _rewardiconManastone;
    [SerializeField] string _rewardiconGolem;
    /// <summary>
    /// rewardiconCucu and rewardiconGene are the only int fields among the reward icon columns.
    /// GetValueAtIndex therefore returns boxed ints for indices 6 and 7 but strings for 3–5 and
    /// 8–13.
    /// </summary>
    [SerializeField] int _rewardiconCucu;
    [SerializeField] int _rewardiconGene;
    [SerializeField] string _rewardiconOri;
    [SerializeField] string _rewardiconAda;
    [SerializeField] string _rewardiconMth;
    [SerializeField] string _rewardiconSmelt;
    [SerializeField] string _rewardiconSphinx;
    [SerializeField] string _rewardiconRune;

    /// <summary>
    /// The properties add no logic, so assigning any string or int is accepted as is.
    /// </summary>
    public int dgId       { get { return _dgId;  } set { _dgId = value; } }
    public string dgName       { get { return _dgName;  } set { _dgName = value; } }
    public string dungeonlistimage       { get { return _dungeonlistimage;  } set { _dungeonlistimage = value; } }
    public string rewardiconGold       { get { return _rewardiconGold;  } set { _rewardiconGold = value; } }
    public string rewardiconManastone       { get { return _rewardiconManastone;  } set { _rewardiconManastone = value; } }
    public string rewardiconGolem       { get { return _rewardiconGolem;  } set { _rewardiconGolem = value; } }
    public int rewardiconCucu       { get { return _rewardiconCucu;  } set { _rewardiconCucu = value; } }
    public int rewardiconGene       { get { return _rewardiconGene;  } set { _rewardiconGene = value; } }
    public string rewardiconOri       { get { return _rewardiconOri;  } set { _rewardiconOri = value; } }
    public string rewardiconAda       { get { return _rewardiconAda;  } set { _rewardiconAda = value; } }
    public string rewardiconMth       { get { return _rewardiconMth;  } set { _rewardiconMth = value; } }
    public string rewardiconSmelt       { get { return _rewardiconSmelt;  } set { _rewardiconSmelt = value; } }
    public string rewardiconSphinx       { get { return _rewardiconSphinx;  } set { _rewardiconSphinx = value; } }
    public string rewardiconRune       { get { return _rewardiconRune;  } set { _rewardiconRune = value; } }


    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns early and keeps whatever values the fields
        // already hold.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // The id column is converted by DataFunc.ConvertHexU32 from the raw field text rather than
        // by GetField<int>.
        this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
        this.dgName = reader.GetField<string>(1);
        this.dungeonlistimage = reader.GetField<string>(2);
        // Columns 1–5 are stored as the strings the reader returns.
        this.rewardiconGold = reader.GetField<string>(3);
        this.rewardiconManastone = reader.GetField<string>(4);
        this.rewardiconGolem = reader.GetField<string>(5);
        // Columns 6 and 7 sit between string icon columns but take the same conversion as the id,
        // which gives them int values.
        this.rewardiconCucu = DataFunc.ConvertHexU32(reader.GetField(6));
        this.rewardiconGene = DataFunc.ConvertHexU32(reader.GetField(7));
        // The remaining columns 8–13 are strings again, so the record ends at column 13.
        this.rewardiconOri = reader.GetField<string>(8);
        this.rewardiconAda = reader.GetField<string>(9);
        this.rewardiconMth = reader.GetField<string>(10);
        this.rewardiconSmelt = reader.GetField<string>(11);
        this.rewardiconSphinx = reader.GetField<string>(12);
        this.rewardiconRune = reader.GetField<string>(13);
    }

    /// <summary>
    /// Returns the field at the given column boxed as object. A caller must check whether the index
    /// refers to one of the int columns (0, 6, 7) or a string column before casting.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            // For example, index 2 returns dungeonlistimage as a string, and index 6 returns
            // rewardiconCucu as a boxed int.
            case iDgId: return this.dgId;
            case iDgName: return this.dgName;
            case iDungeonlistimage: return this.dungeonlistimage;
            case iRewardiconGold: return this.rewardiconGold;
            case iRewardiconManastone: return this.rewardiconManastone;
            case iRewardiconGolem: return this.rewardiconGolem;
            case iRewardiconCucu: return this.rewardiconCucu;
            case iRewardiconGene: return this.rewardiconGene;
            case iRewardiconOri: return this.rewardiconOri;
            case iRewardiconAda: return this.rewardiconAda;
            case iRewardiconMth: return this.rewardiconMth;
            case iRewardiconSmelt: return this.rewardiconSmelt;
            case iRewardiconSphinx: return this.rewardiconSphinx;
            case iRewardiconRune: return this.rewardiconRune;
        }

        // Any index outside 0–13 returns null.
        return null;
    }

    public void CopyTo(DungeonListTable other)
    {
        // Copies all 14 fields into other. The string fields share references with this instance
        // afterward, and a null other throws NullReferenceException.
        other.dgId = this.dgId;
        other.dgName = this.dgName;
        other.dungeonlistimage = this.dungeonlistimage;
        other.rewardiconGold = this.rewardiconGold;
        other.rewardiconManastone = this.rewardiconManastone;
        other.rewardiconGolem = this.rewardiconGolem;
        other.rewardiconCucu = this.rewardiconCucu;
        other.rewardiconGene = this.rewardiconGene;
        other.rewardiconOri = this.rewardiconOri;
        other.rewardiconAda = this.rewardiconAda;
        other.rewardiconMth = this.rewardiconMth;
        other.rewardiconSmelt = this.rewardiconSmelt;
        other.rewardiconSphinx = this.rewardiconSphinx;
        other.rewardiconRune = this.rewardiconRune;
    }

}
