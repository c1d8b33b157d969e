/*
 * Manages one character's skills and the per-creature skill data they read. SkillContainer holds
 * five skill slots with a selected index, a separate passive list and a defense-stance passive.
 * Lifecycle calls fan out to filled slots, Cast pays costs, and the passive methods compute cast
 * power through GameRule and apply the results as Passive status effects. Skill data comes from
 * SkillDataOverlappedManager, a static list of base SkillData copies, one per skill and creature.
 * Each copy is rebuilt whenever soul gear is set or unset, by replaying every recorded overlap
 * table onto a fresh base copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillContainer : IBasicDataContainer, IDataContainer
{
    public const byte MaxSkillNum = 5;
    public const byte MaxSkillEffectNum = 5;

    /// <summary>
    /// The defense-stance passive is read from the base SkillDataManager by a fixed id, so soul
    /// gear overlaps never reach it. If that id has no data, the field stays null and
    /// ApplyDefenseStancePassiveSkill does nothing.
    /// </summary>
    public SkillContainer(Character owner)
    {
        this.owner = owner;
        var skillData = SkillDataManager.GetData(8388609);
        if (skillData != null)
        {
            this.defenseStancePassiveSkill = new Skill(owner, skillData, -1);
        }
    }
    #region Property

    private Character owner { get; set; }

    private Skill defenseStancePassiveSkill;

    /// <summary>
    /// Five fixed slots, null when empty. AddSkill fills the lowest empty one, and slot 0 counts as
    /// the default skill (IsCurrentSkillDefault, InitActiveSkill). The array itself is never
    /// replaced, so its length stays MaxSkillNum.
    /// </summary>
    private Skill[] skills = new Skill[MaxSkillNum];
    
    /// <summary>
    /// Reads outside 0..4 give null rather than throwing. The setter has no such check, so an
    /// out-of-range write throws IndexOutOfRangeException; it also leaves passiveSkills untouched,
    /// unlike AddSkill.
    /// </summary>
    public Skill this[int index]
    {
        get
        {
            if (index < 0 || index >= this.skills.Length)
            {
                return null;
            }

            return this.skills[index];
        }
        set
        {
            this.skills[index] = value;
        }
    }


    /// <summary>
    /// Counts slots, not filled skills: it returns 5 even when every slot is null.
    /// </summary>
    public int skillCount
    { get { return skills.Length; } }
    
    private int _currentSkillIndex;
    public int currentSkillIndex
    { get { return _currentSkillIndex; } }
    
    /// <summary>
    /// Null when the selected slot is empty. castingRange and animationType read through it
    /// directly, and IsEqualCurrentSkillWithId guards only the skill, not its data.
    /// </summary>
    public Skill currentSkill
    { get { return this.skills[_currentSkillIndex]; } }

    public byte castingRange
    {
        get
        {
            return this.currentSkill.data.range;
        }
    }

    public bool IsCurrentSkillDefault
    { get { return _currentSkillIndex == 0 ? true : false; } }


    List<Skill> passiveSkills = new List<Skill>();

    List<Skill> activeSkills = new List<Skill>();
    
    List<Skill> arcadeSpecificSkills = new List<Skill>();

    /// <summary>
    /// Awakening skills always use Skill3. Other skills map to Skill1, Skill2 and so on by how many
    /// active skills sit in slots 0 through the selected one, including it. Example: slot 0 active,
    /// slot 1 passive, slot 2 active, with slot 2 selected: the count reaches 2, activeSkillIndex
    /// is 1, and the result is Skill1 + 1. Passive slots shift nothing.
    /// </summary>
    public AnimationType animationType
    {
        get
        {
            if (this.currentSkill.IsAwakeningSkill)
            {
                return AnimationType.Skill3;
            }
            else
            {
                int activeSkillIndex = -1;
                for (int i = 0; i <= this.currentSkillIndex; ++i)
                {
                    if (this.skills[i].IsActive())
                        ++activeSkillIndex;
                }

                return (AnimationType)((byte)AnimationType.Skill1 + (byte)activeSkillIndex);
            }
        }
    }

    /// <summary>
    /// Both timing properties ask the owner's animation template about whichever animation
    /// animationType currently gives, so they follow the skill selection.
    /// </summary>
    public float totalTimeOfCurrentAnimation
    {
        get
        {
            return this.owner.assets.template.GetTotalTimeOfAnimation(this.animationType);
        }
    }

    public float remainTimeOfCurrentAnimation
    {
        get
        {
            return this.owner.assets.template.GetRemainTimeOfAnimation(this.animationType);
        }
    }

    #endregion

    #region Getter

    /// <summary>
    /// Searches only passiveSkills, which holds passives from slots, from AddPassiveSkill and from
    /// the dungeon methods. Entries with null data are skipped, and the first id match wins.
    /// </summary>
    public Skill GetPassiveSkillWithID(int sKillID)
    {
        for (int i = 0; i < passiveSkills.Count; ++i)
        {
            if (passiveSkills[i] == null)
                continue;
            if (passiveSkills[i].data == null)
                continue;

            if (passiveSkills [i].data.skillId == sKillID)
                return passiveSkills[i];
        }

        return null;
    }

    public bool IsEqualCurrentSkill(int index)
    {
        return currentSkillIndex == index;
    }

    public bool IsEqualCurrentSkillWithId(int skillId)
    { return currentSkill != null && currentSkill.data.skillId == skillId; }

    public bool HasAnySkill()
    {
        // True as soon as any slot is non-null, even if that skill would fail IsValid.
        // HasSkillWithIndex is the check that also requires validity.
        var skill = Array.Find(skills, (o) => { return o != null; });

        return skill != null;
    }

    public bool HasSkillWithIndex(int index)
    {
        Skill skill = this[index];
        return skill != null && skill.IsValid();
    }

    /// <summary>
    /// Searches only the five slots, so a passive added through AddPassiveSkill or a dungeon method
    /// is not found here; GetPassiveSkillWithID covers those.
    /// </summary>
    public Skill GetSkillWithID(int sKillID)
    {
        foreach (Skill skill in skills)
        {
            if (skill == null)
                continue;
            if (skill.data == null)
                continue;

            if (skill.data.skillId == sKillID)
                return skill;
        }

        return null;
    }

    public bool CastableSkillWithIndex(int index)
    {
        Skill skill = this[index];
        return skill != null && skill.IsCastable();
    }

    /// <summary>
    /// Only effects of type 98 whose effectValue, truncated to a byte, equals the moving type are
    /// considered. With precondition 134, the answer depends on whether the player camp holds a
    /// creature whose data id is preconValue2. Any other precondition counts only when the passive
    /// came from equipment. The first qualifying effect returns true.
    /// </summary>
    public bool GetMovetypePassive(MovingType movingType)
    {
        foreach (Skill passiveSkill in this.passiveSkills)
        {
            foreach (SkillEffectTable skillEffectData in passiveSkill.effectData)
            {
                if (null == skillEffectData)
                    continue;

                if ((byte)skillEffectData.effectValue != (byte)movingType ||
                    skillEffectData.skillEffectType != 98) continue;

                if (skillEffectData.precondition == 134)
                {
                    if (null != GameStage.instance.playerCamp.GetSameCreatureWithDataId((int)skillEffectData.preconValue2))
                        return true;
                }
                else if (passiveSkill.skillFromType == SkillFromType.Equipment)
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Invalid ids and ids with no data are ignored. Data comes through SkillDataOverlappedManager
    /// with the owner's instance id, so soul gear changes for this creature apply. The skill goes
    /// into the lowest empty slot; when all five are filled, it is silently dropped.
    /// </summary>
    public void AddSkill(int skillId)
    {
        if (Global.IsInvalidValue(skillId))
        {
            return;
        }

        var skillData = SkillDataOverlappedManager.GetData(skillId, owner.instanceID);

        if (skillData == null)
            return;

        {
            int i = 0;

            while (i < skills.Length)
            {
                if (skills[i] == null)
                {
                    skills[i] = new Skill(owner, skillData);

                    // A passive slot skill is also registered in passiveSkills, so the apply and
                    // unapply methods see it, unless a passive with the same id is already there.
                    if (skills[i].IsPassive() &&
                        !(passiveSkills.Exists((e) => e.data.skillId == skills[i].data.skillId)))
                    {
                        passiveSkills.Add(skills[i]);
                    }

                    break;
                }
                ++i;
            }
        }
    }

    /// <summary>
    /// Adds a passive that occupies no slot. Equipment sources are refused under the no-set-item
    /// rule, and non-passive data is refused. An id already present is not added again, so the
    /// first source's skillFromType is kept.
    /// </summary>
    public void AddPassiveSkill(int passiveSkillId, SkillFromType skillFromType)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        if (GameRule.instance.IsNoSetItemRule() &&
            skillFromType == SkillFromType.Equipment)
        {
            return;
        }

        var skillData = SkillDataOverlappedManager.GetData(passiveSkillId, this.owner.instanceID);

        if (skillData == null || skillData.skillType != (byte)SkillType.Passive)
            return;

        if (!(passiveSkills.Exists((e) => e.data.skillId == passiveSkillId)))
        {
            this.passiveSkills.Add(new Skill(this.owner, skillData, -1, skillFromType));
        }
    }

    /// <summary>
    /// Removes every passive entry with this id, including one registered by AddSkill. It leaves
    /// the slot array, and any effects already applied to characters, as they are.
    /// </summary>
    public void RemovePassiveSkill(int passiveSkillId)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        this.passiveSkills.RemoveAll((e) => e.data.skillId == passiveSkillId);
    }

    public void RemovePassiveSkillsOfTagIn()
    {
        // Drops each passive whose skillRespawn holds a valid value; the rest stay.
        passiveSkills.RemoveAll((skill) => Global.IsValidValue(skill.data.skillRespawn));
    }

    /// <summary>
    /// This and the following lifecycle methods forward to filled slots only. Passives that live
    /// only in passiveSkills, and the defense-stance skill, receive none of these calls.
    /// </summary>
    public void StartGame()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.StartGame();
        }
    }

    public void GameOver()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.GameOver();
        }
    }

    public void StartCampTurn()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.StartCampTurn();
        }
    }

    public void EndCampTurn()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.EndCampTurn();
        }
    }

    public void StartTurn()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.StartTurn();
        }
    }

    public void ClearTurn()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.ClearTurn();
        }
    }

    public void EndTurn()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.EndTurn();
        }
    }

    public void StartSystemTurn()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.StartSystemTurn();
        }
    }

    public void Update()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.Update();
        }
    }

    public void ResumeGame()
    {
        foreach (Skill skill in skills)
        {
            if (skill != null)
                skill.ResumeGame();
        }
    }

    /// <summary>
    /// Checks run in order. Out-of-range, empty or passive slots are never selectable. With
    /// autoplay off, or for characters other than Player and TutorialPlayer, any other filled slot
    /// is selectable. Only an autoplaying player falls through to the skill's own useInAutoMode
    /// flag.
    /// </summary>
    public bool IsSkillSelectableInAuto(int skillIndex)
    {
        if ((skillIndex < 0) || (skills.Length <= skillIndex))
            return false;

        if (skills[skillIndex] == null)
            return false;

        if (skills[skillIndex].IsPassive())
            return false;

        if (GameConfig.instance.isAutoPlay == false)
            return true;

        if (owner.characterType != CharacterType.Player && owner.characterType != CharacterType.TutorialPlayer)
            return true;

        return skills[skillIndex].useInAutoMode;
    }

    /// <summary>
    /// Ignores this container's slots and defers to the static rule check for the index.
    /// </summary>
    public bool IsSkillSelectable(int SkillIndex)
    {
        return GameRule.CheckSkillUsable(SkillIndex);
    }

    public void SelectSkill(int skillIndex)
    {
        // Only the upper bound is checked, and the chosen slot may be empty, so later currentSkill
        // reads can give null.
        if (skills.Length <= skillIndex)
            return;

        this._currentSkillIndex = skillIndex;
    }

    // anim 스킬id
    public void SelectSkillWithId(int skillId)
    {
        // Selects the first filled slot whose skill id matches. If none does, selection falls back
        // to slot 0 through InitActiveSkill.
        for (int i = 0; i < skills.Length; ++i)
        {
            if (skills[i] == null)
                continue;

            if (skills[i].data.skillId == skillId)
            {
                this._currentSkillIndex = i;
                return;
            }
        }
        InitActiveSkill();
    }

    public void InitActiveSkill()
    {
        this._currentSkillIndex = 0;
    }

    // skill을 시전.  cost 지불.  쿨타임 카운트 시작.
    public bool Cast(Skill castSkill, bool isNeedCastCosts = true)
    {
        // A null argument means the currently selected skill. Castability is checked with the same
        // cost flag that decides the payment below.
        if (castSkill == null)
            castSkill = currentSkill;

        if (false == castSkill.IsCastable(isNeedCastCosts))
            return false;

        if (isNeedCastCosts)
        {
            // Records skill payment as the cause of the coming hp change, with the current turn
            // number and the HP cost, before the stats are reduced.
            this.owner.stats.hpChangeSet.SetLastChangeCause(GameStage.instance.currentTurnNo, this.owner, StatChangeCauseKind.SkillPayment, castSkill.neededHp, 0, 0);
            this.owner.stats.hp -= castSkill.neededHp;
            this.owner.stats.mp -= castSkill.neededMp;
            this.owner.stats.LastUsedMp = castSkill.neededMp;
            // An awakening skill that is paid for also sets awakeningSkillUsed and resets its
            // cooldown. Ordinary skills get no cooldown handling here.
            if (true == castSkill.IsAwakeningSkill)
            {
                this.owner.stats.awakeningSkillUsed = true;
                castSkill.ResetRemainCoolTime();
            }
        }
        return true;
    }

    // 패시브 effect를 적용한다.
    public void ApplyPassiveSkill(bool excludeDebuff)
    {
        // Each passive is evaluated with the owner as both caster and reference, from the owner's
        // tile. Every resulting cast-power entry is filtered by RemoveBuffEffectFromPassive before
        // being applied to its target as a Passive status effect.
        for (int i = 0; i < this.passiveSkills.Count; ++i)
        {
            if (this.passiveSkills[i] == null)
                continue;
            List<CastPowerInfo> cpInfos = GameRule.CalculateCastPower(owner, owner.assets.tile, this.passiveSkills[i], owner, SkillAttackType.Normal, false, false);
            for (int j = 0; j < cpInfos.Count; ++j)
            {
                if (cpInfos[j] == null)
                    continue;
                CastPowerInfo newCpInfo = RemoveBuffEffectFromPassive(this.passiveSkills[i], cpInfos[j], excludeDebuff);
                newCpInfo.target.ApplySkillEffect(this.passiveSkills[i], newCpInfo, StatusEffectContainerType.Passive);
            }
        }
    }

    /// <summary>
    /// Edits cpInfo in place and returns it; going backwards keeps RemoveAt from skipping entries.
    /// With excludeDebuff true, debuff effects are removed and the rest kept; with false, only
    /// debuffs are kept. Example: epInfos pointing at effects [buff, debuff] become [buff] with
    /// true and [debuff] with false. Entries whose effect data is null are kept.
    /// </summary>
    private CastPowerInfo RemoveBuffEffectFromPassive(Skill passiveSkill, CastPowerInfo cpInfo, bool excludeDebuff)
    {
        if (cpInfo == null)
            return null;

        var debuff = (byte)SkillAffectedType.Debuff;
        for (int i = cpInfo.epInfos.Count - 1; i >= 0; --i)
        {
            int effectIdx = cpInfo.epInfos[i].index;
            var effectData = passiveSkill.effectData[effectIdx];

            if (effectData == null)
                continue;

            var isSame = excludeDebuff ?
                effectData.skillAffectedType == debuff :
                            effectData.skillAffectedType != debuff;

            if (isSame)
            {
                cpInfo.epInfos.RemoveAt(i);
            }
        }

        return cpInfo;
    }

    /// <summary>
    /// Same computation as the overload, but every effect entry is applied without filtering and
    /// without skipping null entries.
    /// </summary>
    public void ApplyPassiveSkill()
    {
        foreach (Skill passiveSkill in this.passiveSkills)
        {
            var cpInfos = GameRule.CalculateCastPower(owner, owner.assets.tile, passiveSkill,
                                                                          owner, SkillAttackType.Normal, false, false);

            foreach (var cpInfo in cpInfos)
            {
                cpInfo.target.ApplySkillEffect(passiveSkill, cpInfo, StatusEffectContainerType.Passive);
            }
        }
    }

    /// <summary>
    /// Cast power is still computed for every passive; only the application is limited to
    /// characters in targets.
    /// </summary>
    public void ApplyPassiveSkillToTargetsOnly(List<Character> targets)
    {
        foreach (Skill passiveSkill in this.passiveSkills)
        {
            var cpInfos = GameRule.CalculateCastPower(owner, owner.assets.tile, passiveSkill,
                                                                          owner, SkillAttackType.Normal, false, false);

            foreach (var cpInfo in cpInfos)
            {
                if(targets.Contains(cpInfo.target))
                    cpInfo.target.ApplySkillEffect(passiveSkill, cpInfo, StatusEffectContainerType.Passive);
            }
        }
    }

    public void UnapplyPassiveSkill()
    {
        // A copy is taken so the removals below do not change passiveSkills itself.
        var passiveSkillsForUnapply = new List<Skill>(this.passiveSkills);
        // passive 스킬 정보가 없으면 Return
        if (passiveSkillsForUnapply.Count == 0)
        {
            return;
        }

        // 캐릭터의 모든 형제들이 가지고 있는 passive skill은 unapply에서 제외한다.
        for (int i = 0; i < owner.camp.Count; ++i)
        {
            var character = owner.camp[i];
            if (character == owner)
                continue;

            foreach (var passiveSkill in character.skills.passiveSkills)
            {
                passiveSkillsForUnapply.RemoveAll((e) => e.data.skillId == passiveSkill.data.skillId);
            }
        }

        // passive 스킬 정보가 없으면 Return
        if (passiveSkillsForUnapply.Count == 0)
        {
            return;
        }

        var tempCamps = new List<Camp>();

        foreach (var skill in passiveSkillsForUnapply)
        {
            tempCamps.Clear();

            // The skill's target type decides where its effects were spread: the own camp for
            // caster and party types, the opponent camp for opponent, and both camps otherwise.
            var targetType = (SkillTargetType)skill.data.skillTarget;

            switch (targetType)
            {
                case SkillTargetType.Caster:
                case SkillTargetType.Party:
                case SkillTargetType.PartyWithoutCaster:
                    tempCamps.Add(owner.camp);
                    break;
                case SkillTargetType.Oppoenent:
                    tempCamps.Add(owner.opponentCamp);
                    break;
                default:
                    tempCamps.Add(owner.camp);
                    tempCamps.Add(owner.opponentCamp);
                    break;
            }

            foreach (var camp in tempCamps)
            {
                if (camp == null || camp.campType == GameCampType.System0)
                    continue;

                // Effects are removed by skill data id across the chosen camps, except System0
                // camps. The owner itself is skipped, so its own Passive effects from these skills
                // stay.
                foreach (var character in camp)
                {
                    if (character == this.owner)
                        continue;

                    character.effects.RemoveEffectWithSkillDataId(skill.data.skillId, StatusEffectContainerType.Passive);
                }
            }
        }
    }

    public void ApplyDefenseStancePassiveSkill()
    {
        // This skill is kept apart from passiveSkills, so the other apply and unapply methods
        // never touch it; it takes effect only when this method is called.
        if (defenseStancePassiveSkill == null || false == defenseStancePassiveSkill.IsPassive())
        {
            return;
        }
        var cpInfos = GameRule.CalculateCastPower(owner, owner.assets.tile, defenseStancePassiveSkill,
                                                    owner, SkillAttackType.Normal, false, false);
        foreach (var cpInfo in cpInfos)
        {
            cpInfo.target.ApplySkillEffect(defenseStancePassiveSkill, cpInfo, StatusEffectContainerType.Passive);
        }
    }

    /// <summary>
    /// Unlike AddPassiveSkill, this reuses an existing entry rather than refusing it, and applies
    /// its effects right away. Each call applies them again, even when the skill was already
    /// present. An existing entry keeps its original skillFromType.
    /// </summary>
    public void AddAndApplyDungeonPassiveSkill(int passiveSkillId)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        var skillData = SkillDataOverlappedManager.GetData(passiveSkillId, this.owner.instanceID);

        if (skillData == null || skillData.skillType != (byte)SkillType.Passive)
            return;

        var skill = passiveSkills.Find((e) => e.data.skillId == passiveSkillId);

        if (skill == null)
        {
            skill = new Skill(this.owner, skillData, -1, SkillFromType.DungeonPassive);
            this.passiveSkills.Add(skill);
        }

        var cpInfos = GameRule.CalculateCastPower(this.owner, this.owner.assets.tile, skill, this.owner, SkillAttackType.Normal, false, false);

        foreach (var cpInfo in cpInfos)
        {
            cpInfo.target.ApplySkillEffect(skill, cpInfo, StatusEffectContainerType.Passive);
        }
    }

    /// <summary>
    /// Same as the dungeon variant, but a newly created entry is tagged ArcadeDungeon.
    /// </summary>
    public void AddAndApplyArcadeDungeonPassiveSkill(int passiveSkillId)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        var skillData = SkillDataOverlappedManager.GetData(passiveSkillId, this.owner.instanceID);

        if (skillData == null || skillData.skillType != (byte)SkillType.Passive)
            return;

        var skill = passiveSkills.Find((e) => e.data.skillId == passiveSkillId);

        if (skill == null)
        {
            skill = new Skill(this.owner, skillData, -1, SkillFromType.ArcadeDungeon);
            this.passiveSkills.Add(skill);
        }

        var cpInfos = GameRule.CalculateCastPower(this.owner, this.owner.assets.tile, skill, this.owner, SkillAttackType.Normal, false, false);

        foreach (var cpInfo in cpInfos)
        {
            cpInfo.target.ApplySkillEffect(skill, cpInfo, StatusEffectContainerType.Passive);
        }

    }

    public bool IsOnlyOneSupportSkill()
    {
        // True only when the owner has exactly one active skill and the skill in slot 0 targets
        // allies. Slot 0 is read directly.
        if (this.owner.activeSkillCount == 1 &&
            this.skills[0].IsTargetTypeAlly())
        {
            return true;
        }

        return false;
    }
}




/// <summary>
/// Pairs one overlap table row with the soul gear item that produced it, so the merged skill data
/// can be rebuilt after a gear item is removed.
/// </summary>
public class OverlapInfoBeforMerge
{
	public SkillOverlapTable overlapTable;
	public InventorySoulGearData soulGearData;
}

/// <summary>
/// A copy of base SkillData for one creature, whose values are the base plus every overlap table in
/// mergeList.
/// </summary>
public class SkillDataOverlapped : SkillData
{
	public long creatureInstanceId;
	public List<OverlapInfoBeforMerge> mergeList = new List<OverlapInfoBeforMerge>();
}

public class SkillDataOverlappedManager
{
	/// <summary>
	/// Shared by all creatures and searched linearly by skill id and creature instance id.
	/// SetOverlapData and UnSetOverlapData remove the existing entry for a key before adding its
	/// rebuilt one.
	/// </summary>
	public static List<SkillDataOverlapped> data = new List<SkillDataOverlapped>();

	/// <summary>
	/// Returns the creature's overlapped copy when one exists, else the base row from
	/// SkillDataManager, which may be null.
	/// </summary>
	public static SkillData GetData(int id, long instanceId)
	{
		foreach (SkillDataOverlapped e in data)
		{
			if (e.skillId == id && e.creatureInstanceId == instanceId)
			{
				return e;
			}
		}
		return SkillDataManager.GetData(id);
	}

	private static SkillDataOverlapped GetOverlapDataBySkillId(int skillId, long instanceId)
	{
		foreach (SkillDataOverlapped e in data)
		{
			if (e.skillId == skillId && e.creatureInstanceId == instanceId)
			{
				return e;
			}
		}
		return null;
	}

	public static SkillDataOverlapped RemoveData(int skillId, long instanceId)
	{
		// Removes only the last matching entry and returns it, together with the creature's effect
		// copies for its four effect ids. Returns null if no entry matches.
		for (int i = data.Count-1; 0 <= i; --i)
		{
			SkillDataOverlapped e = data[i];
			if (e.skillId == skillId && e.creatureInstanceId == instanceId)
			{
				data.RemoveAt(i);
				if (Global.IsValidValue(e.effect01))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect01, instanceId);
				}
				if (Global.IsValidValue(e.effect02))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect02, instanceId);
				}
				if (Global.IsValidValue(e.effect03))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect03, instanceId);
				}
				if (Global.IsValidValue(e.effect04))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect04, instanceId);
				}
				return e;
			}
		}
		return null;
	}

	public static void RemoveData(long instanceId)
	{
		// Removes every entry for the creature; walking backwards keeps indices valid after each
		// RemoveAt.
		for (int i = data.Count-1; 0 <= i; --i)
		{
			SkillDataOverlapped e = data[i];
			if (e.creatureInstanceId == instanceId)
			{
				data.RemoveAt(i);
				if (Global.IsValidValue(e.effect01))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect01, instanceId);
				}
				if (Global.IsValidValue(e.effect02))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect02, instanceId);
				}
				if (Global.IsValidValue(e.effect03))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect03, instanceId);
				}
				if (Global.IsValidValue(e.effect04))
				{
					SkillEffectOverlappedManager.RemoveData(e.effect04, instanceId);
				}
			}
		}
	}

	internal static void UnSetOverlapData(long instanceId, InventorySoulGearData soulGearData)
	{
		// The overlap row is found from the gear's skill group and its current enchant count. An
		// invalid group, or no row, ends the call with nothing removed.
		int soulGearSkillGroupId = soulGearData.data.skillGroupId;
		if (Global.IsInvalidValue(soulGearSkillGroupId))
		{
			return;
		}
		int soulGearEnchantLv = soulGearData.enchantCount;
		SkillOverlapTable skillOverlap = SkillOverlapTableManager.GetData(soulGearSkillGroupId, soulGearEnchantLv);
		if (skillOverlap == null)
		{
			return;
		}
		// The old entry must be fetched before RemoveData deletes it from the list; its mergeList
		// still holds every gear item merged into it.
		SkillDataOverlapped oldSkillDataOverlapped = GetOverlapDataBySkillId(skillOverlap.skillId, instanceId);
		RemoveData(skillOverlap.skillId, instanceId);
		// Only this gear's merge entry is dropped. If other gear entries remain, the data is
		// rebuilt from a fresh base copy and re-merged, which also recreates the effect copies
		// RemoveData just deleted.
		List<OverlapInfoBeforMerge> mergeList = RemoveLagacyData(oldSkillDataOverlapped, soulGearData);
		if(mergeList == null || mergeList.Count <= 0)
		{
			return;
		}
		SkillDataOverlapped newOverlappedData = MakerNewSkillDataOverlapped(instanceId, skillOverlap, mergeList);
		newOverlappedData = MergeOverlappedSkillData(instanceId, newOverlappedData);
		data.Add(newOverlappedData);
		// 소울기어와 무조건 하나의 스킬만 짝이 된다고 가정함.
		// 그렇기 때문에 Unset 요청이 들어왔을 때도 관련된 스킬의 SkillDataOverlapped은 모조리 지움.
		// 그리고, mergeList에 다른 소울기어의 SkillOverlap 정보가 존재하면 다시 SkillDataOverlpped를 생성하고 merge 시켜줌.
	}

	public static void SetOverlapData(long creatureInstanceId, InventorySoulGearData newSoulGearData)
	{
        if (!newSoulGearData.enableSetOverlapData)
            return;
	
		SkillOverlapTable overlapTable = SkillOverlapTableManager.GetData(newSoulGearData.data.skillGroupId, newSoulGearData.enchantCount);
		// CheckLagacyData removes any existing entry for this skill and creature and returns the
		// merge entries that survive. The new gear's entry is appended after them, so its effect
		// id replacements and tooltip take precedence in the merge.
		List<OverlapInfoBeforMerge> lagacyMergeList = CheckLagacyData(creatureInstanceId, newSoulGearData, overlapTable.skillId);
		SkillDataOverlapped newSkillDataOverlapped = MakerNewSkillDataOverlapped(creatureInstanceId, overlapTable, lagacyMergeList);
		// Null when the skill has no base data. The existing entry has already been removed by
		// then, and nothing replaces it.
		if (newSkillDataOverlapped == null)
		{
			return;
		}
		OverlapInfoBeforMerge overlapInfoBeforMerge = new OverlapInfoBeforMerge();
		overlapInfoBeforMerge.overlapTable = overlapTable;
		overlapInfoBeforMerge.soulGearData = newSoulGearData;
		newSkillDataOverlapped.mergeList.Add(overlapInfoBeforMerge);
		newSkillDataOverlapped = MergeOverlappedSkillData(creatureInstanceId, newSkillDataOverlapped);
		data.Add(newSkillDataOverlapped);
	}

	private static List<OverlapInfoBeforMerge> RemoveLagacyData(SkillDataOverlapped legacyData, InventorySoulGearData removeSoulGearData)
	{
		// Null when there is no old entry or no gear. Otherwise it removes only the first merge
		// entry with this gear's instance id and returns the old entry's own list, not a copy.
		if(legacyData == null)
		{
			return null;
		}
		if(removeSoulGearData == null)
		{
			return null;
		}
		for(int i=0; legacyData.mergeList.Count > i; ++i)
		{
			OverlapInfoBeforMerge overlapInfo = legacyData.mergeList[i];
			if (overlapInfo.soulGearData.instanceId == removeSoulGearData.instanceId)
			{
				legacyData.mergeList.RemoveAt(i);
				break;
			}
		}
		return legacyData.mergeList;
	}

	private static List<OverlapInfoBeforMerge> CheckLagacyData(long creatureInstanceId, InventorySoulGearData newSoulGearData, int skillId)
	{
		SkillDataOverlapped legacyData = GetOverlapDataBySkillId(skillId, creatureInstanceId);
		if (legacyData == null)
		{
			return null;
		}
		List<OverlapInfoBeforMerge> result = null;
		// The existing entry and its effect copies are removed first; what is returned is that
		// entry's filtered mergeList.
		RemoveData(skillId, creatureInstanceId);
		// Walking backwards, any old entry of the same parts type is dropped, because the new gear
		// replaces it. The one exception is the same gear item with a higher old enchant count:
		// that entry stays and an error is logged. Example: old weapon gear A at enchant 3 and new
		// weapon gear B: A is dropped. New A at enchant 2: A at 3 stays, and SetOverlapData then
		// merges both.
		for (int i = legacyData.mergeList.Count - 1; 0 <= i; --i)
		{
			OverlapInfoBeforMerge old = legacyData.mergeList[i];
			if (old.soulGearData.data.partsType == newSoulGearData.data.partsType)
			{
				if (old.soulGearData.instanceId == newSoulGearData.instanceId)
				{
					if (old.soulGearData.enchantCount > newSoulGearData.enchantCount)
					{
						DebugUI.SendLogAndStackToServer(string.Format("ERROR! 새 스킬 오버랩 데이터의 인챈트 값이 기존 값보다 낮습니다.  removedData.enchantlevel : {0}, 새 데이터의 enchantlevel : {1}, 기존 데이터의 소울기어 id : {2}, 새 데이터의 소울기어 id : {3}", old.soulGearData.enchantCount, newSoulGearData.enchantCount, old.soulGearData.instanceId, newSoulGearData.instanceId));
					}
					else
					{
						legacyData.mergeList.Remove(old);
					}
				}
				else
				{
					legacyData.mergeList.Remove(old);
				}
			}
		}
		result = legacyData.mergeList;
		return result;
	}

	private static SkillDataOverlapped MakerNewSkillDataOverlapped(long creatureInstanceId, SkillOverlapTable overlapTable, List<OverlapInfoBeforMerge> lagacyMergeList)
	{
		// Starts from a fresh base copy each time, so rebuilt data never carries earlier
		// additions. Returns null when the skill id has no base data. Legacy merge entries are
		// added by reference.
		SkillDataOverlapped orig = new SkillDataOverlapped();
		orig.creatureInstanceId = creatureInstanceId;
		SkillData data = SkillDataManager.GetData(overlapTable.skillId);
		if (data == null)
		{
			return null;
		}
		data.CopyTo(orig);
		if (lagacyMergeList != null)
		{
			orig.mergeList.AddRange(lagacyMergeList);
		}
		return orig;
	}

	// 병합할 오버랩 테이블 리스트를 합쳐서
	// 스킬 Overlap Data의 값을 갱신해준다.
	private static SkillDataOverlapped MergeOverlappedSkillData(long creatureInstanceId, SkillDataOverlapped newOverlappedData)
	{
		List<OverlapInfoBeforMerge> mergeList = newOverlappedData.mergeList;
		// Entries apply in list order, and null ones are skipped. Additive fields accumulate,
		// while effect id and tooltip replacements from later entries overwrite earlier ones.
		for (int i = 0; i < mergeList.Count; ++i)
		{
			OverlapInfoBeforMerge overlapInfo = mergeList[i];
			if (overlapInfo == null)
				continue;
			SetOverlappedData(newOverlappedData, overlapInfo.overlapTable, overlapInfo.soulGearData, creatureInstanceId);
		}
		return newOverlappedData;
	}

	private static void SetOverlappedData(SkillDataOverlapped overlappedData, SkillOverlapTable overlapTable, InventorySoulGearData soulGearData, long charInstanceId)
	{
		// Range, effect range and turnEnd are added as int and cast back to byte, so a sum above
		// 255 wraps: 250 plus 10 stores 4. effectChance and useParameter are added directly.
		overlappedData.range = (byte)(overlappedData.range + overlapTable.range);
		overlappedData.skillEffectRange = (byte)(overlappedData.skillEffectRange + overlapTable.effectRange);
		overlappedData.effectChance += overlapTable.effectChance;
		overlappedData.turnEnd = (byte)(overlappedData.turnEnd + overlapTable.turnEnd);
		overlappedData.useParameter += overlapTable.useParameter;

		// An extra effect id from the table replaces the skill's effect id in that position; an
		// invalid one leaves the current id.
		if (Global.IsValidValue(overlapTable.effect01ExtraSkilleffectId))
		{
			overlappedData.effect01 = overlapTable.effect01ExtraSkilleffectId;
		}
		if (Global.IsValidValue(overlapTable.effect02ExtraSkilleffectId))
		{
			overlappedData.effect02 = overlapTable.effect02ExtraSkilleffectId;
		}
		if (Global.IsValidValue(overlapTable.effect03ExtraSkilleffectId))
		{
			overlappedData.effect03 = overlapTable.effect03ExtraSkilleffectId;
		}
		if (Global.IsValidValue(overlapTable.effect04ExtraSkilleffectId))
		{
			overlappedData.effect04 = overlapTable.effect04ExtraSkilleffectId;
		}

		if (Global.IsValidValue(overlapTable.desSwitch))
		{
			// 이미 각각의 값을 더하고, 스킬 오버랩 테이블을 갱신했으므로 EnchantDescription을 호출할 필요는 없을 것으로 보임.
			// SkillDataOverlappedManager는 보는 SkillData들이 이렇게 적용되어 보여지도록 수정하는 것이 중심이 되도록 하고
			// 세부적인 tooltip 갱신은 SkillData 클래스에서 진행.
			overlappedData.tooltip = overlapTable.desSkilldata;
		}

		// The effect copy is made for the id now in place, possibly one just replaced.
		// CreateOverlapEffectData returns any existing copy for the same effect and creature, so
		// two merge entries touching one effect both add their extra values to it.
		if (Global.IsValidValue(overlapTable.effect01ExtravalueType) && Global.IsValidValue(overlappedData.effect01))
		{
			SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect01, charInstanceId);
			SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect01ExtravalueType, overlapTable.effect01Extravalue);
		}
		if (Global.IsValidValue(overlapTable.effect02ExtravalueType) && Global.IsValidValue(overlappedData.effect02))
		{
			SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect02, charInstanceId);
			SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect02ExtravalueType, overlapTable.effect02Extravalue);
		}
		if (Global.IsValidValue(overlapTable.effect03ExtravalueType) && Global.IsValidValue(overlappedData.effect03))
		{
			SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect03, charInstanceId);
			SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect03ExtravalueType, overlapTable.effect03Extravalue);
		}
		if (Global.IsValidValue(overlapTable.effect04ExtravalueType) && Global.IsValidValue(overlappedData.effect04))
		{
			SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect04, charInstanceId);
			SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect04ExtravalueType, overlapTable.effect04Extravalue);
		}
	}

	/// <summary>
	/// Maps index 0..4 to the creature row's skill0..skill4 ids and resolves each with the
	/// creature's overlapped data; any other index gives null.
	/// </summary>
	internal static SkillData GetDataAtIndexInCreatureData(InventoryCreatureData invenData, int index)
	{
		switch (index)
		{
			case 0:
				return GetData(invenData.data.skill0, invenData.instanceId);
			case 1:
				return GetData(invenData.data.skill1, invenData.instanceId);
			case 2:
				return GetData(invenData.data.skill2, invenData.instanceId);
			case 3:
				return GetData(invenData.data.skill3, invenData.instanceId);
			case 4:
				return GetData(invenData.data.skill4, invenData.instanceId);
			default:
				return null;
		}
	}

	private static void SetOverlapEffectData(SkillEffectOverlapped skillEffectOverlapped, byte effectExtravalueType, float effectExtravalue)
	{
		if (skillEffectOverlapped == null)
		{
			return;
		}
		// Extra value type 0 adds to preconValue, 1 to effectValue and 2 to effectChance. Any
		// other type, or a null copy, changes nothing.
		switch (effectExtravalueType)
		{
			case 0:
				skillEffectOverlapped.preconValue += effectExtravalue;
				break;
			case 1:
				skillEffectOverlapped.effectValue += effectExtravalue;
				break;
			case 2:
				skillEffectOverlapped.effectChance += effectExtravalue;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Compiled only when VALRITO_CHEAT is defined; otherwise calls are removed.
	/// </summary>
	[System.Diagnostics.Conditional("VALRITO_CHEAT")]
	private static void CheckInvalidValue(float value, byte effectExtravalueType)
	{
		if (Global.IsValidValue(value))
		{
			return;
		}
		string type = string.Empty;
		switch(effectExtravalueType)
		{
			case 0:
				type = "precon value";
				break;
			case 1:
				type = "effect value";
				break;
			case 2:
				type = "effect chance";
				break;
		}
	}
}
