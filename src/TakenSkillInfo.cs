/*
 * Records the skills cast on a character. TakenSkillInfo holds one cast's caster, power and visual
 * data, and TakenSkillInfos keeps a list of them. Each turn begins with one placeholder entry that
 * IsValid rejects, so a later Add at that index overwrites it instead of pushing it back. EndTurn
 * empties the list completely.
 */
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;

public class TakenSkillInfo
{
	public int castNo;

	public TakenSkillInfo ()
	{
		// This is the placeholder form: a null caster and power -1 make IsValid false.
		SetInfo (null, -1, SkillEffectType.Damage, -1, false, 0, string.Empty);
	}
	public TakenSkillInfo (Character caster, int castNo, SkillEffectType effectType, int castingPower, bool isCritical, int vfxNum, string effectString)
	{
		SetInfo (caster, castNo, effectType, castingPower, isCritical, vfxNum, effectString);
	}

	public Character caster { get; set; }
	public SkillEffectType effectType { get; set; }
	public int castingPower{ get; set; }
	public int remainCastingPower{ get; set; }
	public bool isCritical{ get; set; }
	public int vfxNum { get; set; }
	public string effectString { get; set; }
	public int delayNextTurnPower{ get; set; }

	public bool IsValid ()
	{
		// A cast counts only while its caster exists, the caster's DropOut is false, and the power
		// is not the -1 placeholder value.
		return (caster != null && !caster.DropOut && castingPower != -1);
	}

	public void SetInfo (Character caster, int castNo, SkillEffectType effectType, int castingPower, bool isCritical, int vfxNum, string effectString)
	{
		this.caster = caster;
		this.castNo = castNo;
		this.effectType = effectType;
		this.castingPower = castingPower;
		// The remaining power starts equal to the full power, and GetTsiWithRemainCastingPower
		// keeps finding the entry only while it stays above zero.
		this.remainCastingPower = castingPower;
		this.isCritical = isCritical;
		this.vfxNum = vfxNum;
		this.effectString = effectString;
		this.delayNextTurnPower = 0;
	}
}

public class TakenSkillInfos
{
	List<TakenSkillInfo> tsInfos =  new List<TakenSkillInfo>();

	public TakenSkillInfos ()
	{
		Add (new TakenSkillInfo (), -1);
	}

	/// <summary>
	/// Each shorthand property reads and writes only entry 0. On an empty list, such as after
	/// EndTurn, the getters return null, -1, Damage, false, 0 or empty, and the setters do nothing.
	/// </summary>
	public Character caster {
		get{ return (tsInfos.Count > 0 ? tsInfos [0].caster : null); }
		set { if (tsInfos.Count > 0) { tsInfos [0].caster = value; } }
	}

	public int castNo {
		get{ return (tsInfos.Count > 0 ? tsInfos [0].castNo : -1); }
		set { if (tsInfos.Count > 0) { tsInfos [0].castNo = value; } }
	}

	public SkillEffectType effectType {
		get{ return (tsInfos.Count > 0 ? tsInfos [0].effectType : SkillEffectType.Damage); }
		set { if (tsInfos.Count > 0) { tsInfos [0].effectType = value; } }
	}

	public int castingPower{
		get{ return (tsInfos.Count > 0 ? tsInfos [0].castingPower : -1); }
		set { if (tsInfos.Count > 0) { tsInfos [0].castingPower = value; } }
	}
	public int remainCastingPower{
		get{ return (tsInfos.Count > 0 ? tsInfos [0].remainCastingPower : -1); }
		set { if (tsInfos.Count > 0) { tsInfos [0].remainCastingPower = value; } }
	}
	public bool isCritical{
		get{ return (tsInfos.Count > 0 ? tsInfos [0].isCritical : false); }
		set { if (tsInfos.Count > 0) { tsInfos [0].isCritical = value; } }
	}
	public int vfxNum{
		get{ return (tsInfos.Count > 0 ? tsInfos [0].vfxNum : 0); }
		set { if (tsInfos.Count > 0) { tsInfos [0].vfxNum = value; } }
	}
	public string stringVfxType{
		get{ return (tsInfos.Count > 0 ? tsInfos [0].effectString : string.Empty); }
		set { if (tsInfos.Count > 0) { tsInfos [0].effectString = value; } }
	}

	public TakenSkillInfo GetTsiWithRemainCastingPower (Character caster)
	{
		// Returns the first matching entry in list order, or null when no entry for that caster
		// has power left.
		return tsInfos.Find (o => o.caster == caster && o.remainCastingPower > 0);
	}

	public void Add (TakenSkillInfo newTakenSkillInfo, int index = -1)
	{
		// When the index passes Global.IsValidValue and the list is not empty, a valid entry at
		// that index is moved back by the insertion. An invalid one, such as the turn-start
		// placeholder, is replaced. Otherwise the new entry goes to the end.
		if (Global.IsValidValue (index) && tsInfos.Count > 0) {
			if (tsInfos [index].IsValid ()) {
				tsInfos.Insert (index, newTakenSkillInfo);
			} else {
				tsInfos [index] = newTakenSkillInfo;
			}
		} else {
			tsInfos.Add (newTakenSkillInfo);
		}
	}

	public void Add (Character caster, int castNo, SkillEffectType effectType, int castingPower, bool isCritical, int vfxNum, string effectString, int index = -1)
	{
		Add (new TakenSkillInfo (caster, castNo, effectType, castingPower, isCritical, vfxNum, effectString), index);
	}

	public void Remove (TakenSkillInfo curTs)
	{
		tsInfos.Remove (curTs);
	}

	public void Clear ()
	{
		tsInfos.Clear ();
	}

	public void StartTurn ()
	{
		tsInfos.Clear ();
		// Restoring the placeholder keeps entry 0 present, so the shorthand properties have an
		// entry to read and write during the turn.
		Add (new TakenSkillInfo(), -1);
	}

	public void EndTurn ()
	{
		tsInfos.Clear ();
	}
}
