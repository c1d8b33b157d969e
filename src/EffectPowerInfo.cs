/*
 * Holds the results of one skill cast and the camera zoom settings for skills. A CastPowerInfo
 * ties a caster, skill, target and selected target to a list of EffectPowerInfo entries appended
 * through Add. Each entry records the resolved power with its previous value, the hit outcome
 * flags, modifier factors, display data and an optional text log. The zoom classes are plain data:
 * SkillCameraZoomInfo pairs skill ids with a list of zoom steps, and SkillCameraZoomDirection
 * keeps one alongside stored ortho size and time scale values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class CameraZoomInfo
{
	public float zoomFactor;
	public float duration;
	public float delayTime;
}

[Serializable]
public class SkillCameraZoomInfo
{
	public List<int> skillId;
	public List<CameraZoomInfo> skillZoom;
	public string mapTileName;
	public int impactSeq = -1;
}

public class SkillCameraZoomDirection
{
	public float orgOrthoSize;
	public float orgTimeScale;
	public SkillCameraZoomInfo zoomInfo;
}

public class EffectPowerInfo
{
	public int index;
	
	/// <summary>
	/// Starts at -1, so the first assignment leaves prevPower at -1. For example, setting 50 then
	/// 30 gives prevPower -1, then 50.
	/// </summary>
	private float _finalPower = -1f;

	public float prevPower { get; set; }
	/// <summary>
	/// Final point power for this effect
	/// </summary>
	public float finalPower
	{
		get { return _finalPower; }
		// Shifts the old value into prevPower on every set, even when the new value equals the old
		// one.
		set
		{
			prevPower = _finalPower;
			
			_finalPower = value;
		}
	}

	public bool isImmune { get; set; }
	public bool isIgnored { get; set; }
	public bool isDodged { get; set; }
	/// <summary>
	/// The critical flag plays no part here; only immune, ignored or dodged turn a hit off.
	/// </summary>
	public bool isHited { get { return !isImmune && !isIgnored && !isDodged; } }
	public bool isCritical { get; set; }

	public float heightFactor { get; set; }
	public float jobFactor { get; set; }
	public float directionFactor { get; set; }
	public float movingTypeFactor { get; set; }
	
	public string vfxName { get; set; }
	public string hudText { get; set; }
	
	public byte panelType { get; set; }

	public int skillEffectId { get; set; }
	
	public bool isDoubleAttack { get; set; }
	
	public bool isBloodCurseAttack { get; set; }
	
	public bool isFailed
	{
		// Leaves to Global.IsInvalidValue whether the starting -1 counts as failed.
		get { return Global.IsInvalidValue(finalPower);}
	}

	public GameLogObject log { get; private set; }
	
	/// <summary>
	/// directionFactor and movingTypeFactor stay at 0 here, while heightFactor and jobFactor start
	/// at 1.
	/// </summary>
	public EffectPowerInfo()
	{
		index = -1;
		heightFactor = 1.0f;
		jobFactor = 1.0f;
	}

	/// <summary>
	/// Writes _finalPower directly so the setter does not replace the copied prevPower. The copy
	/// gets its own new log, seeded with the source's log text.
	/// </summary>
	public EffectPowerInfo(EffectPowerInfo eInfo)
	{
		index				= eInfo.index;
		heightFactor		= eInfo.heightFactor;
		jobFactor			= eInfo.jobFactor;
		prevPower			= eInfo.prevPower;
		_finalPower			= eInfo.finalPower;
		isImmune			= eInfo.isImmune;
		isIgnored			= eInfo.isIgnored;
		isDodged			= eInfo.isDodged;
		isCritical			= eInfo.isCritical;
		heightFactor		= eInfo.heightFactor;
		jobFactor			= eInfo.jobFactor;
		directionFactor		= eInfo.directionFactor;
		movingTypeFactor	= eInfo.movingTypeFactor;
		vfxName				= eInfo.vfxName;
		hudText				= eInfo.hudText;
		panelType			= eInfo.panelType;
		skillEffectId		= eInfo.skillEffectId;
		isDoubleAttack		= eInfo.isDoubleAttack;
		log					= new GameLogObject();
		log.LogAppend(eInfo.LogToString());
		isBloodCurseAttack	= eInfo.isBloodCurseAttack;
	}
	
	public EffectPowerInfo(int index) : this()
	{
		this.index = index;
	}

	/// <summary>
	/// Creates the log on first use, and formats with string.Format, so placeholders must match the
	/// arguments.
	/// </summary>
	public void Log(string format, params object[] args)
	{
		if(log == null)
			log = new GameLogObject();
		log.Log(string.Format(format, args));
	}
	
	public string LogToString()
	{
		if(log == null)
			return string.Empty;
		return log.ToString();
	}
}

public class CastPowerInfo
{
	public Character caster { get; set; }
	public Skill castSkill { get; set; }
	public Character target { get; set; }

	public Character selectedTarget { get; set; }
	
	public bool targetIsProtector { get; set; }
	
	public SkillAttackType attackType;

	/// <summary>
	/// True when any non-null entry was dodged; null entries are skipped, and an empty list gives
	/// false.
	/// </summary>
	public bool isDirectSkillEffectDodged
	{
		get
		{
			foreach (EffectPowerInfo info in epInfos)
			{
				if (info != null && info.isDodged)
					return true;
			}				
			return false;
		}
	}
	
	public List<EffectPowerInfo> epInfos = new List<EffectPowerInfo>();
	
	public CastPowerInfo()
	{
	}
	
	public CastPowerInfo(Character caster, Skill castSkill, Character target, Character selectedTarget, bool targetIsProtector = false)
	{
		this.caster				= caster;
		this.castSkill			= castSkill;
		this.target				= target;
		this.targetIsProtector	= targetIsProtector;
		this.selectedTarget		= selectedTarget;
	}
	/// <summary>
	/// Unlike the constructor above, this one also sets attackType, which otherwise keeps its
	/// default value.
	/// </summary>
	public CastPowerInfo(Character caster, Skill castSkill, Character target, Character selectedTarget, bool targetIsProtector, SkillAttackType attackType)
	{
		this.caster				= caster;
		this.castSkill			= castSkill;
		this.target				= target;
		this.targetIsProtector	= targetIsProtector;
		this.selectedTarget		= selectedTarget;
		this.attackType = attackType;
	}
	public void Add(EffectPowerInfo epInfo)
	{
		epInfos.Add(epInfo);
	}
}
