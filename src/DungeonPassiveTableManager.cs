/*
 * Holds the dungeon passive table in a ScriptableObject loaded from a fixed asset bundle and
 * reached through a lazily loaded singleton. Each row belongs to a dungeon and has five skill
 * slots, each with a skill id and a target code. The GetSkillIds overloads walk every row of a
 * dungeon and every slot, drop slots that Global.IsInvalidValue rejects, and return the remaining
 * ids. One overload also filters by who the target code allows. SkillTarget and SkillId map a slot
 * number to its fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonPassiveTableManager : ScriptableObject
{
    //인스턴스
    private static DungeonPassiveTableManager _instance;

    //데이터 소스
    [SerializeField]
    private DungeonPassiveTable[] _data = new DungeonPassiveTable[0];

    public DungeonPassiveTable[] data
    {
        get
        {
            return _data;
        }
    }

    /// <summary>
    /// Every row with a matching dgId contributes, so a dungeon listed in two rows yields skills
    /// from both, in table order.
    /// </summary>
    public static List<int> GetSkillIds(int curDungeonId)
    {
        List<int> SkillIds = new List<int>();
        
        foreach (var DgPassiveTable in DungeonPassiveTableManager.instance.data)
        {
            if (DgPassiveTable.dgId != curDungeonId)
                continue;

            // Five slots per row; SkillTarget and SkillId cover exactly indexes 0 to 4.
            for (int i = 0; i < 5; ++i)
            {
                byte skillTarget = SkillTarget(DgPassiveTable, i);

                // A slot whose target is rejected is skipped even if its skill id is set.
                if (Global.IsInvalidValue(skillTarget))
                    continue;
                
                int skillId = SkillId(DgPassiveTable, i);

                if (Global.IsInvalidValue(skillId))
                    continue;
             
                SkillIds.Add(skillId);
            }
        }

        return SkillIds;
    }

    /// <summary>
    /// Same walk as the other overload, but a skill is kept only if its slot's target code admits
    /// the given character type.
    /// </summary>
    public static List<int> GetSkillIds(CharacterType player, int curDungeonId)
    {
        List<int> SkillIds = new List<int>();

        foreach (var DgPassiveTable in DungeonPassiveTableManager.instance.data)
        {
            if (DgPassiveTable.dgId != curDungeonId)
                continue;

            for (int i = 0; i < 5; ++i)
            {
                byte skillTarget = SkillTarget(DgPassiveTable, i);

                if (Global.IsInvalidValue(skillTarget))
                    continue;

                int skillId = SkillId(DgPassiveTable, i);

                if (Global.IsInvalidValue(skillId))
                    continue;

                switch (skillTarget)
                {
                    // Target 0 applies to Player and NightmareNPCPlayer.
                    case 0:
                        if (player == CharacterType.Player || player == CharacterType.NightmareNPCPlayer)
                            SkillIds.Add(skillId);
                        break;
                    // Target 1 applies only to Monster.
                    case 1:
                        if (player == CharacterType.Monster)
                            SkillIds.Add(skillId);
                        break;
                    // Target 2 applies to every character type.
                    case 2:
                        SkillIds.Add(skillId);
                        break;
                    // Any other target code drops the skill for all character types.
                    default:
                        break;
                }
            }
        }

        return SkillIds;
    }

    /// <summary>
    /// Index outside 0 to 4 returns byte.MaxValue as the target.
    /// </summary>
    public static byte SkillTarget(DungeonPassiveTable table, int index)
    {
        switch (index)
        {
            case 0 : return table.skill01Target;
            case 1 : return table.skill02Target;
            case 2 : return table.skill03Target;
            case 3 : return table.skill04Target;
            case 4 : return table.skill05Target;
            default : return byte.MaxValue;
        }
    }

    /// <summary>
    /// Index outside 0 to 4 returns -1 as the skill id.
    /// </summary>
    public static int SkillId(DungeonPassiveTable table, int index)
    {
        switch (index)
        {
            case 0 : return table.skill01;
            case 1 : return table.skill02;
            case 2 : return table.skill03;
            case 3 : return table.skill04;
            case 4 : return table.skill05;
            default : return -1;
        }
    }

	/// <summary>
    /// 인스턴스
    /// </summary>
    public static DungeonPassiveTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    
    /// <summary>
    /// 인스턴스를 로드한다.
    /// </summary>
    private static DungeonPassiveTableManager LoadInstance()
    {
        // Loads once; while loading fails, each access retries.
        if (_instance == null)
        {
            string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "dungeonpassivetable_cn");

            _instance = ResourceManager.LoadResourceFromAssetBundle<DungeonPassiveTableManager>(path, "dungeonpassivetable_cn");
        }

        return _instance;
    }


    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static DungeonPassiveTable GetData(int id)
    {
        foreach (DungeonPassiveTable dt in instance.data)
        {
            // Returns only the first row for a dungeon, whereas GetSkillIds reads all of that
            // dungeon's rows.
            if (dt.dgId == id) return dt;
        }
        return null;
    }

    /// <summary>
    /// 인덱스로 데이터 접근
    /// </summary>
    public static DungeonPassiveTable GetDataAtIndex(int index)
    {
        // Returns null for indexes outside the array.
        if (index >= 0 && index < instance.data.Length) return instance.data[index];
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색
    /// </summary>
    public static DungeonPassiveTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (DungeonPassiveTable dt in instance.data)
        {
            object data = dt.GetValueAtIndex(fieldNo);
            // Matches on text, so values of different types with equal ToString output are treated
            // as equal.
            if (data.ToString() == value.ToString()) return dt;
        }
        return null;
    }

    /// <summary>
    /// 특별 필드에 해당 값으로 검색 후 인덱스 반환
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        DungeonPassiveTable[] Table = instance.data;
        for (int i = 0; i < Table.Length; i++)
        {
            // Null rows are skipped; the result is the array position of the match, or -1.
            if (Table[i] == null) continue;
            object data = Table[i].GetValueAtIndex(fieldNo);
            if (data.ToString() == value.ToString()) return i;
        }
        return -1;
    }

    /// <summary>
    /// 데이터 캐싱
    /// </summary>
    public void SaveDataCache()
    {
        string strJSON = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();

        ES2.Save(strJSON, fileName);
    }

    /// <summary>
    /// 데이터 캐싱 불러오기
    /// </summary>
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();

        // Without a cache entry, the current rows remain.
        if (false == ES2.Exists(fileName))
        {
            return;
        }

        string strJSON = ES2.Load<string>(fileName);

        // Replaces this object's rows with the cached copy.
        _data = UtilFunc.JsonDeserialize<DungeonPassiveTable[]>(strJSON);
    }

    /// <summary>
    /// 데이터 캐싱 체크
    /// </summary>
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();

        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "DungeonPassiveTable_CN";

        return fileName;
    }
}
