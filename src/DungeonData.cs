/*
 * Holds one 29-column dungeon row. ReadData converts CSV columns 0–28 into typed private fields,
 * GetValueAtIndex exposes the same columns by number through the i-prefixed constants, and CopyTo
 * duplicates all 29 values into another instance. The three members must agree on column order,
 * since ReadData indexes with literals while the switch uses the constants. Columns 0, 1, 15 and
 * 28 go through DataFunc.ConvertHexU32. The rest are read by CsvHelper as byte, int or string
 * according to the field types declared below.
 */
using CsvHelper;
using System;
using UnityEngine;

[Serializable]
public class DungeonData
{ 	// 0: ID, 1: 지역ID, 2: 던전종류, 3: 던전단계, 4: 미션단계, 5: 던전명, 6: 에피소드명, 7: 던전테마, 8: 던전프리팹, 9: 필요스태미너, 10: 소탕코스트, 11: 입장제한횟수, 12: 던전제한턴, 13: 추가레벨, 14: 추가스킬레벨, 15: 메인미션명ID, 16: 메인미션규칙설명, 17: 던전설명, 18: 던전시작BGM, 19: 던전진행BGM, 20: 던전클리어BGM, 21: 던전날씨아이콘, 22: 던전대표타일, 23: 권장등급, 24: 권장레벨, 25: 전투력, 26: 공략, 27: 최대몬스터, 28: 던전제네시스ID

    /// <summary>
    /// Column numbers 0–28 follow the header comment's order. Each constant is a case label in
    /// GetValueAtIndex, and ReadData repeats the same numbers as literals.
    /// </summary>
    public const byte iDgId = 0;
    public const byte iRegionId = 1;
    public const byte iDgType = 2;
    public const byte iDgNo = 3;
    public const byte iMiNo = 4;
    public const byte iDgName = 5;
    public const byte iEpiName = 6;
    public const byte iBgTheme = 7;
    public const byte iMapPrefeb = 8;
    public const byte iCostStamina = 9;
    public const byte iSweepcost = 10;
    public const byte iJoinLimit = 11;
    public const byte iEndTurn = 12;
    public const byte iExtraLevel = 13;
    public const byte iExtraSkillLevel = 14;
    public const byte iMain01 = 15;
    public const byte iMainDesc = 16;
    public const byte iDgDesc = 17;
    public const byte iBgmPlayerStart = 18;
    public const byte iBgmPlayerBattle = 19;
    public const byte iBgmPlayerEnd = 20;
    public const byte iDungeonWeather = 21;
    public const byte iDungeonRepresenttile = 22;
    public const byte iRecomGrade = 23;
    public const byte iRecomLevel = 24;
    public const byte iCombatpower = 25;
    public const byte iStrategy = 26;
    public const byte iMaxMon = 27;
    public const byte iDungeonGeneId = 28;

    /// <summary>
    /// SerializeField lets Unity store these private fields. The matching properties are plain
    /// pass-throughs with no validation.
    /// </summary>
    [SerializeField] int _dgId;
    [SerializeField] int _regionId;
    /// <summary>
    /// dgType, dgNo and miNo are bytes, so their table values must stay within 0–255.
    /// </summary>
    [SerializeField] byte _dgType;
    [SerializeField] byte _dgNo;
    [SerializeField] byte _miNo;
    [SerializeField] string _dgName;
    [SerializeField] string _epiName;
    [SerializeField] string _bgTheme;
    [SerializeField] string _mapPrefeb;
    /// <summary>
    /// costStamina is an int, while the sweepcost, joinLimit and endTurn bytes after it each cap at
    /// 255.
    /// </summary>
    [SerializeField] int _costStamina;
    [SerializeField] byte _sweepcost;
    [SerializeField] byte _joinLimit;
    [SerializeField] byte _endTurn;
    /// <summary>
    /// extraLevel is an int but extraSkillLevel is a byte, so the two level columns have different
    /// ranges.
    /// </summary>
    [SerializeField] int _extraLevel;
    [SerializeField] byte _extraSkillLevel;
    /// <summary>
    /// main01 is an int produced by DataFunc.ConvertHexU32, unlike mainDesc and dgDesc after it,
    /// which stay as text.
    /// </summary>
    [SerializeField] int _main01;
    [SerializeField] string _mainDesc;
    [SerializeField] string _dgDesc;
    [SerializeField] string _bgmPlayerStart;
    [SerializeField] string _bgmPlayerBattle;
    [SerializeField] string _bgmPlayerEnd;
    [SerializeField] string _dungeonWeather;
    [SerializeField] string _dungeonRepresenttile;
    /// <summary>
    /// recomGrade, recomLevel and strategy are bytes; combatpower and maxMon are ints.
    /// </summary>
    [SerializeField] byte _recomGrade;
    [SerializeField] byte _recomLevel;
    [SerializeField] int _combatpower;
    [SerializeField] byte _strategy;
    [SerializeField] int _maxMon;
    [SerializeField] int _dungeonGeneId;

    /// <summary>
    /// Each property reads or writes its backing field directly. Nothing here checks ranges or
    /// nulls.
    /// </summary>
    public int dgId       { get { return _dgId;  } set { _dgId = value; } }
    public int regionId       { get { return _regionId;  } set { _regionId = value; } }
    public byte dgType       { get { return _dgType;  } set { _dgType = value; } }
    public byte dgNo       { get { return _dgNo;  } set { _dgNo = value; } }
    public byte miNo       { get { return _miNo;  } set { _miNo = value; } }
    public string dgName       { get { return _dgName;  } set { _dgName = value; } }
    public string epiName       { get { return _epiName;  } set { _epiName = value; } }
    public string bgTheme       { get { return _bgTheme;  } set { _bgTheme = value; } }
    public string mapPrefeb       { get { return _mapPrefeb;  } set { _mapPrefeb = value; } }
    public int costStamina       { get { return _costStamina;  } set { _costStamina = value; } }
    public byte sweepcost       { get { return _sweepcost;  } set { _sweepcost = value; } }
    public byte joinLimit       { get { return _joinLimit;  } set { _joinLimit = value; } }
    public byte endTurn       { get { return _endTurn;  } set { _endTurn = value; } }
    public int extraLevel       { get { return _extraLevel;  } set { _extraLevel = value; } }
    public byte extraSkillLevel       { get { return _extraSkillLevel;  } set { _extraSkillLevel = value; } }
    public int main01       { get { return _main01;  } set { _main01 = value; } }
    public string mainDesc       { get { return _mainDesc;  } set { _mainDesc = value; } }
    public string dgDesc       { get { return _dgDesc;  } set { _dgDesc = value; } }
    public string bgmPlayerStart       { get { return _bgmPlayerStart;  } set { _bgmPlayerStart = value; } }
    public string bgmPlayerBattle       { get { return _bgmPlayerBattle;  } set { _bgmPlayerBattle = value; } }
    public string bgmPlayerEnd       { get { return _bgmPlayerEnd;  } set { _bgmPlayerEnd = value; } }
    public string dungeonWeather       { get { return _dungeonWeather;  } set { _dungeonWeather = value; } }
    public string dungeonRepresenttile       { get { return _dungeonRepresenttile;  } set { _dungeonRepresenttile = value; } }
    public byte recomGrade       { get { return _recomGrade;  } set { _recomGrade = value; } }
    public byte recomLevel       { get { return _recomLevel;  } set { _recomLevel = value; } }
    public int combatpower       { get { return _combatpower;  } set { _combatpower = value; } }
    public byte strategy       { get { return _strategy;  } set { _strategy = value; } }
    public int maxMon       { get { return _maxMon;  } set { _maxMon = value; } }
    public int dungeonGeneId       { get { return _dungeonGeneId;  } set { _dungeonGeneId = value; } }


    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves all 29 fields unchanged; on a new instance they
        // remain zero or null.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // dgId and regionId are converted from raw field text by DataFunc.ConvertHexU32. Columns
        // 15 and 28 are handled the same way further down.
        this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
        this.regionId = DataFunc.ConvertHexU32(reader.GetField(1));
        // Columns 2–4 use CsvHelper's byte conversion, so a cell above 255 fails to convert here.
        this.dgType = reader.GetField<byte>(2);
        this.dgNo = reader.GetField<byte>(3);
        this.miNo = reader.GetField<byte>(4);
        // Columns 5–8 are stored exactly as the reader returns them, with no further processing in
        // this method.
        this.dgName = reader.GetField<string>(5);
        this.epiName = reader.GetField<string>(6);
        this.bgTheme = reader.GetField<string>(7);
        this.mapPrefeb = reader.GetField<string>(8);
        // Columns 9–14 alternate between int and byte according to each field's declared type.
        this.costStamina = reader.GetField<int>(9);
        this.sweepcost = reader.GetField<byte>(10);
        this.joinLimit = reader.GetField<byte>(11);
        this.endTurn = reader.GetField<byte>(12);
        this.extraLevel = reader.GetField<int>(13);
        this.extraSkillLevel = reader.GetField<byte>(14);
        this.main01 = DataFunc.ConvertHexU32(reader.GetField(15));
        // Columns 16–22 are kept as strings as read.
        this.mainDesc = reader.GetField<string>(16);
        this.dgDesc = reader.GetField<string>(17);
        this.bgmPlayerStart = reader.GetField<string>(18);
        this.bgmPlayerBattle = reader.GetField<string>(19);
        this.bgmPlayerEnd = reader.GetField<string>(20);
        this.dungeonWeather = reader.GetField<string>(21);
        this.dungeonRepresenttile = reader.GetField<string>(22);
        // Columns 23–27 mix byte and int. Column 28 below closes the record through
        // DataFunc.ConvertHexU32.
        this.recomGrade = reader.GetField<byte>(23);
        this.recomLevel = reader.GetField<byte>(24);
        this.combatpower = reader.GetField<int>(25);
        this.strategy = reader.GetField<byte>(26);
        this.maxMon = reader.GetField<int>(27);
        this.dungeonGeneId = DataFunc.ConvertHexU32(reader.GetField(28));
    }

    /// <summary>
    /// Boxes the chosen field. Byte columns such as 2 or 23 come back as boxed bytes, so a caller
    /// casting the result straight to int gets an InvalidCastException.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            // For example, index 9 matches iCostStamina and returns the boxed int costStamina,
            // while index 10 returns the boxed byte sweepcost.
            case iDgId: return this.dgId;
            case iRegionId: return this.regionId;
            case iDgType: return this.dgType;
            case iDgNo: return this.dgNo;
            case iMiNo: return this.miNo;
            case iDgName: return this.dgName;
            case iEpiName: return this.epiName;
            case iBgTheme: return this.bgTheme;
            case iMapPrefeb: return this.mapPrefeb;
            case iCostStamina: return this.costStamina;
            case iSweepcost: return this.sweepcost;
            case iJoinLimit: return this.joinLimit;
            case iEndTurn: return this.endTurn;
            case iExtraLevel: return this.extraLevel;
            case iExtraSkillLevel: return this.extraSkillLevel;
            case iMain01: return this.main01;
            case iMainDesc: return this.mainDesc;
            case iDgDesc: return this.dgDesc;
            case iBgmPlayerStart: return this.bgmPlayerStart;
            case iBgmPlayerBattle: return this.bgmPlayerBattle;
            case iBgmPlayerEnd: return this.bgmPlayerEnd;
            case iDungeonWeather: return this.dungeonWeather;
            case iDungeonRepresenttile: return this.dungeonRepresenttile;
            case iRecomGrade: return this.recomGrade;
            case iRecomLevel: return this.recomLevel;
            case iCombatpower: return this.combatpower;
            case iStrategy: return this.strategy;
            case iMaxMon: return this.maxMon;
            case iDungeonGeneId: return this.dungeonGeneId;
        }

        // Indices below 0 or above 28 fall through to null instead of throwing.
        return null;
    }

    public void CopyTo(DungeonData other)
    {
        // Overwrites all 29 fields of other. String fields then share the same references, and a
        // null other throws NullReferenceException here.
        other.dgId = this.dgId;
        other.regionId = this.regionId;
        other.dgType = this.dgType;
        other.dgNo = this.dgNo;
        other.miNo = this.miNo;
        other.dgName = this.dgName;
        other.epiName = this.epiName;
        other.bgTheme = this.bgTheme;
        other.mapPrefeb = this.mapPrefeb;
        other.costStamina = this.costStamina;
        other.sweepcost = this.sweepcost;
        other.joinLimit = this.joinLimit;
        other.endTurn = this.endTurn;
        other.extraLevel = this.extraLevel;
        other.extraSkillLevel = this.extraSkillLevel;
        other.main01 = this.main01;
        other.mainDesc = this.mainDesc;
        other.dgDesc = this.dgDesc;
        other.bgmPlayerStart = this.bgmPlayerStart;
        other.bgmPlayerBattle = this.bgmPlayerBattle;
        other.bgmPlayerEnd = this.bgmPlayerEnd;
        other.dungeonWeather = this.dungeonWeather;
        other.dungeonRepresenttile = this.dungeonRepresenttile;
        other.recomGrade = this.recomGrade;
        other.recomLevel = this.recomLevel;
        other.combatpower = this.combatpower;
        other.strategy = this.strategy;
        other.maxMon = this.maxMon;
        other.dungeonGeneId = this.dungeonGeneId;
    }

}
