/*
 * Holds one row of a defense-stage monster table. ReadData fills the nine private fields from CSV
 * columns 0–8. GetValueAtIndex returns any field, boxed, by the same column number, and CopyTo
 * writes every field into another instance. The i-prefixed constants drive GetValueAtIndex's
 * switch, but ReadData repeats the same numbers as literals. The two lists and the header comment
 * must therefore keep one column order.
 */
using CsvHelper;
using System;
using UnityEngine;

[Serializable]
public class DefenseStageMonsterData
{ 	// 0: 몬스터그룹아이디, 1: 스테이지, 2: 몬스터, 3: 스폰지점, 4: 타겟으로 갈 지점, 5: 클리어조건, 6: 스폰시문구, 7: 몬스터유지, 8: 몬스터크기

    /// <summary>
    /// These are column numbers used as case labels in GetValueAtIndex. ReadData indexes with
    /// matching literals, so renumbering one constant without also changing its GetField call pairs
    /// the wrong column with the wrong field.
    /// </summary>
    public const byte iMonsterGroupId = 0;
    public const byte iStageNo = 1;
    public const byte iMonsterId = 2;
    public const byte iSpawnPoint = 3;
    public const byte iTargetMovePoint = 4;
    public const byte iStageClearType = 5;
    public const byte iSpawnStringId = 6;
    public const byte iStageRestart = 7;
    public const byte iMonsterScale = 8;

    /// <summary>
    /// SerializeField makes Unity store these private fields. The properties below read and write
    /// them with no checks.
    /// </summary>
    [SerializeField] int _monsterGroupId;
    [SerializeField] int _stageNo;
    [SerializeField] int _monsterId;
    [SerializeField] string _spawnPoint;
    [SerializeField] string _targetMovePoint;
    /// <summary>
    /// Byte fields hold only 0–255, so a stage clear type or restart value above 255 cannot
    /// convert.
    /// </summary>
    [SerializeField] byte _stageClearType;
    [SerializeField] int _spawnStringId;
    [SerializeField] byte _stageRestart;
    [SerializeField] float _monsterScale;

    public int monsterGroupId       { get { return _monsterGroupId;  } set { _monsterGroupId = value; } }
    public int stageNo       { get { return _stageNo;  } set { _stageNo = value; } }
    public int monsterId       { get { return _monsterId;  } set { _monsterId = value; } }
    public string spawnPoint       { get { return _spawnPoint;  } set { _spawnPoint = value; } }
    public string targetMovePoint       { get { return _targetMovePoint;  } set { _targetMovePoint = value; } }
    public byte stageClearType       { get { return _stageClearType;  } set { _stageClearType = value; } }
    public int spawnStringId       { get { return _spawnStringId;  } set { _spawnStringId = value; } }
    public byte stageRestart       { get { return _stageRestart;  } set { _stageRestart = value; } }
    public float monsterScale       { get { return _monsterScale;  } set { _monsterScale = value; } }


    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns without touching any field, so the instance
        // keeps its previous values, which are the type defaults on a fresh object.
        if (reader == null || reader.IsRecordEmpty())
            return;

        this.monsterGroupId = reader.GetField<int>(0);
        this.stageNo = reader.GetField<int>(1);
        // The monster id and spawn-string id columns are converted by DataFunc.ConvertHexU32 from
        // the raw field text, not by CsvHelper's int conversion. These two columns therefore
        // follow that function's format.
        this.monsterId = DataFunc.ConvertHexU32(reader.GetField(2));
        this.spawnPoint = reader.GetField<string>(3);
        this.targetMovePoint = reader.GetField<string>(4);
        this.stageClearType = reader.GetField<byte>(5);
        this.spawnStringId = DataFunc.ConvertHexU32(reader.GetField(6));
        this.stageRestart = reader.GetField<byte>(7);
        this.monsterScale = reader.GetField<float>(8);
    }

    /// <summary>
    /// Boxes the field chosen by column number. Byte fields come back as boxed bytes, so a caller
    /// must unbox them as byte before widening to int.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iMonsterGroupId: return this.monsterGroupId;
            case iStageNo: return this.stageNo;
            case iMonsterId: return this.monsterId;
            case iSpawnPoint: return this.spawnPoint;
            case iTargetMovePoint: return this.targetMovePoint;
            case iStageClearType: return this.stageClearType;
            case iSpawnStringId: return this.spawnStringId;
            case iStageRestart: return this.stageRestart;
            case iMonsterScale: return this.monsterScale;
        }

        // Any index outside 0–8, including a negative one, returns null rather than throwing. For
        // example, GetValueAtIndex(8) returns the boxed float scale and GetValueAtIndex(9) returns
        // null.
        return null;
    }

    public void CopyTo(DefenseStageMonsterData other)
    {
        // Every field of other is overwritten. String fields end up holding the same string
        // references, and a null other throws NullReferenceException at the first assignment.
        other.monsterGroupId = this.monsterGroupId;
        other.stageNo = this.stageNo;
        other.monsterId = this.monsterId;
        other.spawnPoint = this.spawnPoint;
        other.targetMovePoint = this.targetMovePoint;
        other.stageClearType = this.stageClearType;
        other.spawnStringId = this.spawnStringId;
        other.stageRestart = this.stageRestart;
        other.monsterScale = this.monsterScale;
    }

}
