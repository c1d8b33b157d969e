using System.Collections.Generic;

/// <summary>
/// The crystal skills of the world boss battle: one per skill of the crystal skill table, each
/// usable once a battle; the skill picked in the skill window, the one being cast, and the turn
/// effects the casts left on the field.
/// </summary>
public class CrystalSkillManager
{
	/// <summary>The level the crystal skills are cast at.</summary>
	private const int SkillLevel = 1;

	/// <summary>A skill's state as the battle snapshot keeps it.</summary>
	public class RestoreInfo
	{
		public int crystalSkillId;
		public int skillLevel;
		public int enableUseCount;
	}

	private static readonly CrystalSkillManager _instance = new CrystalSkillManager();
	public static CrystalSkillManager instance
	{
		get { return _instance; }
	}

	private readonly List<CrystalSkill> _skills = new List<CrystalSkill>();
	private readonly List<CrystalSkillEffect> _crystalSkillEffectList = new List<CrystalSkillEffect>();

	/// <summary>The crystal skill id picked in the skill window; -1 for none.</summary>
	public int selectedBattleSkillID = Global.InvalidValue;

	private CrystalSkillManager()
	{
	}

	/// <summary>The skill being cast, from its action until its player leaves.</summary>
	public CrystalSkill currentSkill { get; private set; }

	public CrystalSkill currentSelectedSkill { get { return GetSkillByCrystalSkillId(selectedBattleSkillID); } }

	/// <summary>The turn effects in force.</summary>
	public List<CrystalSkillEffect> crystalSkillEffectList { get { return _crystalSkillEffectList; } }

	public CrystalSkill GetSkillByCrystalSkillId(int crystalSkillId)
	{
		if (_skills.Count == 0)
		{
			CreateSkills();
		}
		return _skills.Find(delegate(CrystalSkill skill) { return skill.Data.crystalSkillId == crystalSkillId; });
	}

	private void CreateSkills()
	{
		foreach (CrystalSkillInfo info in CrystalSkillInfoManager.instance.data)
		{
			CrystalSkill skill = new CrystalSkill(info, SkillLevel);
			skill.ResetEnableUseCount();
			_skills.Add(skill);
		}
	}

	/// <summary>Whether the picked skill may be cast now: it has a use left and none is being cast.</summary>
	public bool IsCastableCrystalSkillFunction()
	{
		CrystalSkill skill = currentSelectedSkill;
		return currentSkill == null && skill != null && skill.EnableUse;
	}

	/// <summary>Casts the skill; false when it has no use left or its caster could not appear.</summary>
	public bool Action(int crystalSkillId)
	{
		CrystalSkill skill = GetSkillByCrystalSkillId(crystalSkillId);
		if (skill == null || skill.EnableUse == false)
		{
			return false;
		}
		currentSkill = skill;
		if (skill.Action() == false)
		{
			currentSkill = null;
			return false;
		}
		return true;
	}

	public void ClearCurrentSkill()
	{
		currentSkill = null;
	}

	/// <summary>A cast effect that lasts turns now acts on the field.</summary>
	public void PushLordSkillEffect(CrystalSkillEffect effect)
	{
		if (_crystalSkillEffectList.Contains(effect) == false)
		{
			_crystalSkillEffectList.Add(effect);
		}
	}

	/// <summary>What the effects of this kind in force give this character, summed.</summary>
	public float GetSumOfEffectValues(CrystalSkillEffectId effectId, Character target)
	{
		float sum = 0f;
		foreach (CrystalSkillEffect effect in _crystalSkillEffectList)
		{
			if (effect.isRemainTurnInfluence == false || effect.effectData.crystalSkillEffectId != (int)effectId)
			{
				continue;
			}
			MultiTarget multiTarget = effect.GetMultiTarget(target);
			if (multiTarget != null)
			{
				sum += multiTarget.excuteSkillValue;
			}
		}
		return sum;
	}

	public RestoreInfo[] GetCrystalSkillRestoreInfos()
	{
		RestoreInfo[] infos = new RestoreInfo[_skills.Count];
		for (int i = 0; i < _skills.Count; i++)
		{
			infos[i] = new RestoreInfo();
			infos[i].crystalSkillId = _skills[i].Data.crystalSkillId;
			infos[i].skillLevel = _skills[i].Skilllevel;
			infos[i].enableUseCount = _skills[i].EnableUseCount;
		}
		return infos;
	}

	/// <summary>The battle is over: its skills, effects and pick go.</summary>
	public void DestroyInfo()
	{
		foreach (CrystalSkill skill in _skills)
		{
			skill.OnFinishDungeon();
		}
		_skills.Clear();
		_crystalSkillEffectList.Clear();
		selectedBattleSkillID = Global.InvalidValue;
		currentSkill = null;
	}
}
