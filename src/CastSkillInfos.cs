using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스킬을 시전할 때 사용되던 3가지 타일을 관리하게 됨.
/// </summary>
public class CastSkillInfos
{
    public GameMapTile targetTile { get; set; }
    public GameMapTile casteeTile { get; set; }
    public List<CastPowerInfo> cpInfos { get; set; }

    public void Clear()
    {
        targetTile = null;
        casteeTile = null;
        // Throws if cpInfos was never set.
        cpInfos.Clear();
    }

    public void StartTurn()
    { }

    public void EndTurn()
    {
        Clear();
    }
}
