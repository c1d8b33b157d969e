using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild's battle skills in a guild raid: every skill of the guild skill table, cast at the
/// guild's skill level with a full lord gauge; the skill picked in the skill window and the effects
/// the casts left on the field. The guild skill tables share the crystal skill's layout, so an
/// effect's target byte reads as a CrystalSkillTargetType.
/// </summary>
public class GuildSkillManager
{
	private static readonly GuildSkillManager _instance = new GuildSkillManager();
	public static GuildSkillManager instance
	{
		get { return _instance; }
	}

	private readonly List<GuildSkillEffect> _guildSkillEffectList = new List<GuildSkillEffect>();

	/// <summary>The guild skill id picked in the skill window; -1 for none.</summary>
	public int selectedBattleSkillID = Global.InvalidValue;

	private GuildSkillManager()
	{
	}

	/// <summary>The effects in force.</summary>
	public List<GuildSkillEffect> guildSkillEffectList { get { return _guildSkillEffectList; } }

	/// <summary>Whether the player's guild has its skills: it has a skill level and the table has skills.</summary>
	public bool IsCastableGuildSkillFunction()
	{
		return GuildSystemManager.instance.GuildSkillLevel > 0 && GuildSkillInfoManager.instance.data.Length > 0;
	}

	/// <summary>
	/// Casts the skill from the current member: each of its effects takes its targets and value at
	/// the guild's skill level, the lasting ones stay in force, and the lord gauge empties. False
	/// when the skill is unknown, the guild has no skills or there is no member to cast from.
	/// </summary>
	public bool Action(int guildSkillId)
	{
		GuildSkillInfo info = GuildSkillInfoManager.GetData(guildSkillId);
		Character caster = GameStage.instance.currentMember;
		if (info == null || !IsCastableGuildSkillFunction() || caster == null || caster.DropOut)
		{
			return false;
		}

		GUIManager.instance.uiGameGUI.ShowLordSkillTitle(info.skillName);
		int level = GuildSystemManager.instance.GuildSkillLevel;
		int[] effectIds = { info.effect01Id, info.effect02Id, info.effect03Id };
		byte[] targets = { info.effect01Target, info.effect02Target, info.effect03Target };
		for (int i = 0; i < effectIds.Length; i++)
		{
			GuildSkillData data = Global.IsInvalidValue(effectIds[i]) ? null : GuildSkillDataManager.GetData(effectIds[i]);
			if (data != null)
			{
				StartEffect(new GuildSkillEffect(targets[i], data, info), caster, level);
			}
		}

		LordUserManager.instance.InitLordGause();
		GameStage.instance.OnCampEndTurnEvent -= OnEndTurnCamp;
		GameStage.instance.OnCampEndTurnEvent += OnEndTurnCamp;
		return true;
	}

	/// <summary>
	/// The first value pair gives the effect's value, the second its turns, each growing by its
	/// factor with every level above 1; a heal is that share of each target's max HP.
	/// </summary>
	private void StartEffect(GuildSkillEffect effect, Character caster, int level)
	{
		float value = effect.data.value01 + (level - 1) * effect.data.value01Factor;
		foreach (Character target in GetTargets((CrystalSkillTargetType)effect.effectTarget, caster))
		{
			MultiTarget multiTarget = new MultiTarget();
			multiTarget.target = target;
			multiTarget.excuteSkillValue = IsHeal(effect) ? target.stats.maxHp * value : value;
			effect.multiTargetList.Add(multiTarget);
		}
		effect.affectTurnCount = Mathf.Max(1, Mathf.FloorToInt(effect.data.value02 + (level - 1) * effect.data.value02Factor));
		effect.remainTurn = effect.affectTurnCount - 1;
		effect.startTurnNo = GameStage.instance.currentTurnNo;
		effect.isRemainTurnInfluence = true;
		_guildSkillEffectList.Add(effect);
	}

	private static bool IsHeal(GuildSkillEffect effect)
	{
		return effect.data.guildSkillEffectId == (int)GuildSkillEffect.EffectId.HpHealFortime;
	}

	/// <summary>The characters on the field the target type names; bosses carry boss 100 in their data.</summary>
	private static List<Character> GetTargets(CrystalSkillTargetType targetType, Character caster)
	{
		List<Character> targets = new List<Character>();
		if (targetType == CrystalSkillTargetType.Caster)
		{
			targets.Add(caster);
			return targets;
		}
		Camp camp = (targetType == CrystalSkillTargetType.Party) ? GameStage.instance.playerCamp : GameStage.instance.opponentCamp;
		foreach (Character character in camp)
		{
			if (character == null || character.DropOut)
			{
				continue;
			}
			CreatureDataContainer container = character.data as CreatureDataContainer;
			bool isBoss = container != null && container.mdata.boss == 100;
			if ((targetType == CrystalSkillTargetType.Boss && !isBoss) || (targetType == CrystalSkillTargetType.MonsterWithoutBoss && isBoss))
			{
				continue;
			}
			targets.Add(character);
		}
		return targets;
	}

	/// <summary>How far the move-down effects in force shorten this character's move, summed.</summary>
	public int GetSumOfMoveDownEffectValues(Character target)
	{
		float sum = 0f;
		foreach (GuildSkillEffect effect in _guildSkillEffectList)
		{
			if (effect.data.guildSkillEffectId != (int)GuildSkillEffect.EffectId.MoveDown)
			{
				continue;
			}
			foreach (MultiTarget multiTarget in effect.multiTargetList)
			{
				if (multiTarget.target == target)
				{
					sum += multiTarget.excuteSkillValue;
				}
			}
		}
		return Mathf.FloorToInt(sum);
	}

	/// <summary>
	/// At the end of each round (the system camp's turn) a heal over time heals its targets for the
	/// whole battle; every other effect ends once its turns have passed.
	/// </summary>
	private void OnEndTurnCamp(GameCampType campType, int turnNo)
	{
		if (campType != GameCampType.System0)
		{
			return;
		}
		for (int i = _guildSkillEffectList.Count - 1; i >= 0; i--)
		{
			GuildSkillEffect effect = _guildSkillEffectList[i];
			if (IsHeal(effect))
			{
				foreach (MultiTarget multiTarget in effect.multiTargetList)
				{
					if (multiTarget.target == null || multiTarget.target.DropOut)
					{
						continue;
					}
					StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, null, StatChangeCauseKind.TakeLordSkill, Mathf.FloorToInt(multiTarget.excuteSkillValue), effect.data.guildSkillEffectId, 0);
					multiTarget.target.stats.Healed(multiTarget.excuteSkillValue, cause, StringTableManager.GetStringByLord(EffectStringVFXType.RecoveryHp));
				}
				continue;
			}
			effect.remainTurn = Mathf.Max(0, effect.remainTurn - 1);
			if (effect.affectTurnCount <= turnNo - effect.startTurnNo)
			{
				effect.isRemainTurnInfluence = false;
				_guildSkillEffectList.RemoveAt(i);
			}
		}
	}

	/// <summary>The battle is over: its effects and pick go.</summary>
	public void DestroyInfo()
	{
		_guildSkillEffectList.Clear();
		selectedBattleSkillID = Global.InvalidValue;
		if (GameStage.instance != null)
		{
			GameStage.instance.OnCampEndTurnEvent -= OnEndTurnCamp;
		}
	}
}
