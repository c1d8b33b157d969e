/*
 * Keeps per-creature copies of skill effect table rows in a private static list, keyed by effect
 * id and creature instance id. GetData prefers such a copy and falls back to the base table.
 * CreateOverlapEffectData makes or reuses a copy for the skill overlap code to adjust, and
 * RemoveData deletes every copy for a key.
 */
using System.Collections.Generic;

public class SkillEffectOverlapped : SkillEffectTable
{
	internal long instanceId;
}

public class SkillEffectOverlappedManager
{
	private static List<SkillEffectOverlapped> data = new List<SkillEffectOverlapped>();

	public static SkillEffectTable GetData(int id, long instanceId)
	{
		foreach(SkillEffectOverlapped e in data)
		{
			if(e.skillEffectId == id && e.instanceId == instanceId)
			{
				return e;
			}
		}
		return SkillEffectTableManager.GetData(id);
	}

	/// <summary>
	/// When GetData falls back to a base row, the as-cast yields null, so a new copy is made and
	/// the base row stays unmodified. Returns null when the effect id has no base row.
	/// </summary>
	public static SkillEffectOverlapped CreateOverlapEffectData(int effectId, long instanceId, bool removeLegacyData = false)
	{
		SkillEffectOverlapped overlapedEffectData = null;
		if(removeLegacyData)
		{
			RemoveData(effectId, instanceId);
		}
		else
		{
			overlapedEffectData = GetData(effectId, instanceId) as SkillEffectOverlapped;
		}
		if (overlapedEffectData == null)
		{
			overlapedEffectData = new SkillEffectOverlapped();
			SkillEffectTable originalData = SkillEffectTableManager.GetData(effectId);
			if (originalData == null)
			{
				return null;
			}
			originalData.CopyTo(overlapedEffectData);
			overlapedEffectData.instanceId = instanceId;
			data.Add(overlapedEffectData);
		}
		return overlapedEffectData;
	}

	public static void RemoveData(int effectId, long instanceId)
	{
		for (int i = data.Count - 1; 0 <= i; --i)
		{
			SkillEffectOverlapped e = data[i];
			if (e.skillEffectId == effectId && e.instanceId == instanceId)
			{
				data.RemoveAt(i);
			}
		}
	}
}
