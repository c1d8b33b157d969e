/*
 * Carries one effect slot of a crystal skill through a cast. It selects targets from the stage
 * camps, precomputes a value per target, applies that value over a number of hits, and tracks how
 * many turns a buff keeps running. CrystalSkill calls Action once per cast, TakeSkill once per
 * hit, and OnEndTurnCamp at each System0 turn end. RestoreEffect rebuilds the target list from
 * snapshot data in place of Action. Each MultiTarget entry holds the shared per-target state:
 * excuteSkillValue is the total, hitValue is the current hit's share, and accruedValue is the
 * running sum of shares.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CrystalSkillEffect
{
    public const string EffectNameReduceDamageOnce = "ETC_Buff_Immune_00";
    public const string EffectNameDownMoveRange = "ETC_DeBuff_NotMove_01";

    /// <summary>
    /// Set per slot by CrystalSkill; it decides which camp and which filter Action and
    /// RestoreEffect use.
    /// </summary>
    public CrystalSkillTargetType effectTarget;
    public CrystalSkillData effectData;
    public CrystalSkillInfo skillData;

    /// <summary>
    /// The owning skill, read for its Skilllevel when effect values are computed.
    /// </summary>
    private CrystalSkill skill;

    public CrystalSkillEffect(CrystalSkillTargetType effectTarget, CrystalSkillData data, CrystalSkillInfo dataInfo, CrystalSkill skill)
    {
        this.effectTarget = effectTarget;
        this.effectData = data;
        this.skillData = dataInfo;
        this.skill = skill;
    }
    private CrystalSkillEffect() { }

    protected List<MultiTarget> _multiTargetList = new List<MultiTarget>();
    /// <summary>
    /// Set when a buff-type hit lands or when an effect is restored. checkFinishRemainTurnInflunce
    /// clears it once affectTurnCount turns have passed since startTurnNo.
    /// </summary>
    private bool _isRemainTurnInflunce = false;
    /// <summary>
    /// Defaults to one turn. Each hit sets remainTurn to this value minus one, so the default gives
    /// 0.
    /// </summary>
    private int _affectTurnCount = 1;
    private int _remainTurn = 0;
    private byte _startTurnNo = 0;    //適用開始ターン番号

    public List<MultiTarget> multiTargetList { get { return _multiTargetList; } }
    public bool isRemainTurnInfluence { get { return _isRemainTurnInflunce; } set { _isRemainTurnInflunce = value; } }

    public int affectTurnCount { get { return _affectTurnCount; } set { _affectTurnCount = value; } }
    public int remainTurn { get { return _remainTurn; } protected set { _remainTurn = value; } }
    public byte startTurnNo { get { return _startTurnNo; } set { _startTurnNo = value; } }

    /// <summary>
    /// Returns the first entry whose target is the same Character reference, or null when none
    /// matches.
    /// </summary>
    public MultiTarget GetMultiTarget(Character target)
    {
        for (int i = 0; i < _multiTargetList.Count; i++)
        {
            if (_multiTargetList[i].target == target)
            {
                return _multiTargetList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Scans from the end, so with duplicate targets the last matching entry is removed and
    /// returned; returns null when none matches.
    /// </summary>
    public MultiTarget RemoveMultiTarget(Character target)
    {
        for (int i = _multiTargetList.Count - 1; i >= 0; i--)
        {
            MultiTarget multi = _multiTargetList[i];
            if (multi.target == target)
            {
                _multiTargetList.RemoveAt(i);
                return multi;
            }
        }
        return null;
    }

    /// <summary>
    /// The list is cleared and then replaced by a fresh list from the selector. An unlisted target
    /// type therefore leaves it empty, and later hits reach no one.
    /// </summary>
    public void Action()
    {//発動
        Debug.Log("Action() called");
        _multiTargetList.Clear();

        //対象を選ぶ
        switch (this.effectTarget)
        {
            case CrystalSkillTargetType.MonsterWithoutBoss:
                //敵全体配下
                _multiTargetList = this.GetEnemyMultiTargets(true);
                break;
            case CrystalSkillTargetType.Party:
                //パーティ全体
                _multiTargetList = this.GetAllyMultiTargets();
                break;
            case CrystalSkillTargetType.Boss:
                //ボス
                _multiTargetList = this.GetBossMultiTargets();
                break;
            case CrystalSkillTargetType.MonsterAll:
                //敵全体
                _multiTargetList = this.GetEnemyMultiTargets(false);
                break;
            case CrystalSkillTargetType.Caster:
                //自分
                _multiTargetList = this.GetCurrentTurnMultiTargets();
                break;
            default:
                break;
        }

        //効果の事前計算
        switch ((CrystalSkillEffectId)this.effectData.crystalSkillEffectId)
        {
            case CrystalSkillEffectId.APUpRate:
            case CrystalSkillEffectId.APUpRate2:        //AP上昇２
            case CrystalSkillEffectId.DamageTakenDownRate:
            case CrystalSkillEffectId.DGRUpConst:
            case CrystalSkillEffectId.MoveUp:
                SetStatusEffectValue();
                //個別の計算はしない
                break;
            case CrystalSkillEffectId.GhostWalk:
                break;
            case CrystalSkillEffectId.RecoverManaByRate:
                //全体回復
                CalculateRecoverMP();
                break;
            case CrystalSkillEffectId.HealDependsOnMaxHp:
                //全体回復HP
                CalculateRecoverHP();
                break;
            default:
                break;
        }

    }

    private void CalculateRecoverMP()
    {
        foreach (MultiTarget multi in _multiTargetList)
        {
            multi.excuteSkillValue = this.GetSkillPowerRecoverMPRate(multi.target);
        }
    }
    private void CalculateRecoverHP()
    {
        foreach (MultiTarget multi in _multiTargetList)
        {
            multi.excuteSkillValue = this.GetSkillPowerRecoverHPRate(multi.target);
        }
    }
    /// <summary>
    /// Scales max HP by value01 and adds value01Factor weighted by one minus CalculateDR(0), then
    /// floors the result. Example: maxHp 200, value01 0.1, factor 10 and DR 0.25 give 20 + 7.5 =
    /// 27.5, floored to 27.
    /// </summary>
    private float GetSkillPowerRate(Character target)
    {
        float lordskillReduceRate = 1f - target.stats.CalculateDR(0f);
        float addValue = effectData.value01Factor * lordskillReduceRate;

        float value = target.stats.maxHp * effectData.value01 + addValue;

        value = Mathf.Floor(value);
        return value;
    }

    /// <summary>
    /// Gives every current target the same level-scaled value from GetFinalEffectValue.
    /// </summary>
    public void SetStatusEffectValue()
    {
        float val = GetFinalEffectValue();

        foreach (MultiTarget multi in multiTargetList)
        {
            multi.excuteSkillValue = val;
        }
    }


    /// <summary>
    /// Grows linearly: value01 at level 1, plus value01Factor for each further level. Example:
    /// value01 0.1, factor 0.05 and level 3 give 0.1 + 2 × 0.05 = 0.2.
    /// </summary>
    private float GetFinalEffectValue()
    {
        return effectData.value01 + (this.skill.Skilllevel - 1) * effectData.value01Factor;
    }

    /// <summary>
    /// Total HP to restore across all hits, not floored. Example: maxHp 500 at a final value of 0.2
    /// gives 100.
    /// </summary>
    private float GetSkillPowerRecoverHPRate(Character target)
    {
        float fixValue = GetFinalEffectValue();
        float value = target.stats.maxHp * fixValue;
        return value;
    }

    /// <summary>
    /// Same as the HP version but scaled by maxMp.
    /// </summary>
    private float GetSkillPowerRecoverMPRate(Character target)
    {
        float fixValue = GetFinalEffectValue();
        float value = target.stats.maxMp * fixValue;
        return value;
    }

    /// <summary>
    /// Strips this effect's VFX and refreshes the HUD for targets still in play. The target list
    /// and the remain-turn flag are left as they are.
    /// </summary>
    public void RemoveEffect()
    {
        //効果リスト削除
        foreach (MultiTarget multi in multiTargetList)
        {
            if (multi.target != null && ! multi.target.DropOut)
            {
                multi.target.RemoveSkillEffectVFX(this.effectData.effectPrefab);
                //ステータスアイコンの更新
                multi.target.assets.hud.UpdateStatusEffect();
            }
        }
    }

    /// <summary>
    /// Walks opponentCamp and keeps live characters whose data is a CreatureDataContainer. With
    /// withoutBoss it also drops those whose mdata.boss is 100 or whose gametag contains BOSS-.
    /// Each entry starts with accruedValue 0, so the per-hit split begins fresh.
    /// </summary>
    protected List<MultiTarget> GetEnemyMultiTargets(bool withoutBoss)
    {
        List<MultiTarget> multi = new List<MultiTarget>();
        int max = GameStage.instance.opponentCamp.Count;
        for (int i = 0; i < max; i++)
        {
            Character c = GameStage.instance.opponentCamp[i];
            if (c == null)
            {
                continue;
            }
            if(c.DropOut)
            {
                continue;
            }
            CreatureDataContainer container = c.data as CreatureDataContainer;
            if (container == null)
            {
                continue;
            }
            if (withoutBoss)
            {
                if (container.mdata.boss == 100)
                {
                    continue;
                }
                if (c.gametag.IsContainName("BOSS-"))
                {
                    continue;
                }
            }

            MultiTarget m = new MultiTarget();
            m.target = c;
            m.accruedValue = 0;
            multi.Add(m);
        }

        return multi;
    }

    /// <summary>
    /// Yields at most one entry: the current member, and only when that member is present, not
    /// dropped out and of CharacterType.Player.
    /// </summary>
    protected List<MultiTarget> GetCurrentTurnMultiTargets()
    {
        List<MultiTarget> multi = new List<MultiTarget>();
        int max = GameStage.instance.opponentCamp.Count;
        Character member = GameStage.instance.currentMember;
        if (member == null)
        {
            return multi;
        }
        if (member.DropOut)
        {
            return multi;
        }
        //対象がキャラクターではない場合はここから出る
        if (member.characterType != CharacterType.Player)
        {
            return multi;
        }

        MultiTarget m = new MultiTarget();
        m.target = member;
        m.accruedValue = 0;
        multi.Add(m);

        return multi;
    }

    /// <summary>
    /// Keeps only live opponents whose mdata.boss equals 100. Unlike the withoutBoss filter, this
    /// check does not look at the BOSS- tag.
    /// </summary>
    protected List<MultiTarget> GetBossMultiTargets()
    {
        List<MultiTarget> multi = new List<MultiTarget>();
        int max = GameStage.instance.opponentCamp.Count;
        for (int i = 0; i < max; i++)
        {
            Character c = GameStage.instance.opponentCamp[i];
            if (c == null)
            {
                continue;
            }
            if (c.DropOut)
            {
                continue;
            }
            CreatureDataContainer container = c.data as CreatureDataContainer;
            if (container == null || container.mdata.boss != 100)
            {
                continue;
            }
            MultiTarget m = new MultiTarget();
            m.target = c;
            m.accruedValue = 0;
            multi.Add(m);
        }

        return multi;
    }

    /// <summary>
    /// Ignores other camps and clears the flag once turnNo - startTurnNo reaches affectTurnCount.
    /// Example: with start 5 and count 3, the flag stays at turn 7 (3 &gt; 2) and clears at turn 8
    /// (3 &gt; 3 is false).
    /// </summary>
    protected void checkFinishRemainTurnInflunce( GameCampType campType, int turnNo )
    {
        if( campType != GameCampType.System0) { return; }

        if (_affectTurnCount > turnNo - startTurnNo) { return; }
        _isRemainTurnInflunce = false;
    }


    /// <summary> セーブされていた情報から効果を復元する </summary>
    internal void RestoreEffect(GameSnapShotSystem.InGameSnapInfo.CrystalSkillEffectSnapInfo crystalSkillIEffectSnapInfo)
    {
        // Restored effects are marked as still running, and their turn bookkeeping comes straight
        // from the snapshot, not from a new hit.
        this.isRemainTurnInfluence = true;
        this.affectTurnCount = crystalSkillIEffectSnapInfo.affectTurnCount;
        this.remainTurn = crystalSkillIEffectSnapInfo.remainTurn;
        this.startTurnNo = crystalSkillIEffectSnapInfo.startTurnNo;
        foreach (var info in crystalSkillIEffectSnapInfo.effectTargetList)
        {
            MultiTarget m = new MultiTarget();
            Character t = null;
            // Monster and boss types look up targets in opponentCamp, and Party and Caster look
            // them up in playerCamp, both by saved dataId. A target that is missing or dropped out
            // is left out of the list and gets no VFX.
            switch ((CrystalSkillTargetType)(byte)crystalSkillIEffectSnapInfo.effectTarget)
            {
                case CrystalSkillTargetType.MonsterWithoutBoss:
                case CrystalSkillTargetType.Boss:
                case CrystalSkillTargetType.MonsterAll:
                    t = GameStage.instance.opponentCamp.GetMemberWithDataId(info.dataId);
                    break;
                case CrystalSkillTargetType.Party:
                case CrystalSkillTargetType.Caster:
                    t = GameStage.instance.playerCamp.GetMemberWithDataId(info.dataId);
                    break;
            }
            if (t != null && !t.DropOut)
            {
                t.AddSkillEffectVFX(this.effectData.effectPrefab);
                //ステータスアイコンの更新
                t.assets.hud.UpdateStatusEffect();

                m.target = t;
                multiTargetList.Add(m);
            }
        }
    }

    /// <summary>
    /// Every live player-camp character, each with accruedValue reset to 0.
    /// </summary>
    protected List<MultiTarget> GetAllyMultiTargets()
    {
        List<MultiTarget> multi = new List<MultiTarget>();
        int max = GameStage.instance.playerCamp.Count;
        for (int i = 0; i < max; i++)
        {
            Character c = GameStage.instance.playerCamp[i];
            if (c == null)
            {
                continue;
            }
            if (c.DropOut)
            {
                continue;
            }

            MultiTarget m = new MultiTarget();
            m.target = c;
            m.accruedValue = 0;

            multi.Add(m);
        }
        return multi;
    }




    internal void TakeSkill(int hitCount, int totalHitCount)
    {
        

        // Only three id groups act per hit. Buff-type ids set turn bookkeeping and show VFX on the
        // last hit. The two recovery ids apply this hit's share. Other ids do nothing here.
        switch ((CrystalSkillEffectId)this.effectData.crystalSkillEffectId)
        {
            case CrystalSkillEffectId.APUpRate:
            case CrystalSkillEffectId.APUpRate2:
            case CrystalSkillEffectId.DamageTakenDownRate:
            case CrystalSkillEffectId.DGRUpConst:
            case CrystalSkillEffectId.MoveUp:
            case CrystalSkillEffectId.GhostWalk:
                //全体バフ/デバフ


                this.SetCrystalSkillEffectBuffDebuff(hitCount, totalHitCount);

                break;
            case CrystalSkillEffectId.RecoverManaByRate:
                //全体回復 //専用演出
                this.RecoverMP(hitCount, totalHitCount);
                break;
            case CrystalSkillEffectId.HealDependsOnMaxHp:
                //全体回復HP ///専用演出
                this.RecoverHP(hitCount, totalHitCount);
                break;
        }

    }

    /// <summary> 
    /// スキル効果を実行する
    ///UGUIが既存のプレイヤーの挙動とは全く違うモードで動かすようになったので、
    ///他処理に影響を与えないよう個別処理にしている。
    /// </summary>
    private void SetCrystalSkillEffectBuffDebuff(int hitCount, int totalHitCount)
    {
        //ターン数を管理する部分
        this.startTurnNo = GameStage.instance.currentTurnNo;
        // Each hit restarts the buff window at the current turn. remainTurn is one less than
        // affectTurnCount, so 3 turns give 2.
        this.remainTurn = _affectTurnCount - 1;
        this.isRemainTurnInfluence = true;

        // hitCount is zero-based, so this block runs once, on the last hit. It hands the effect to
        // CrystalSkillManager and refreshes VFX and icons for each live target.
        if (hitCount + 1 == totalHitCount)
        {
            //スキルの後片付け
            CrystalSkillManager.instance.PushLordSkillEffect(this);


            foreach (MultiTarget multi in _multiTargetList)
            {
                if (multi.target == null)
                {//対象がnull

                    continue;
                }
                if (multi.target.DropOut)
                {
                    continue;
                }


                //重ならないように削除してから追加
                multi.target.RemoveSkillEffectVFX(this.effectData.effectPrefab);
                multi.target.AddSkillEffectVFX(this.effectData.effectPrefab);

                //ステータスアイコンの更新
                multi.target.assets.hud.UpdateStatusEffect();

                //ステータスアイコンの更新
                GUIManager.instance.uibattleInfo.UpdateBuffDebuffIcon();
            }
        }

        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    private void RemoveDebuff(int hitCount, int totalHitCount)
    {
        // Only the last hit removes debuffs; earlier hits return without touching turn
        // bookkeeping.
        if (hitCount < totalHitCount - 1)
        {
            return;
        }

        this.startTurnNo = GameStage.instance.currentTurnNo;
        this.remainTurn = _affectTurnCount - 1;

        // The count is (value01 + value01Factor) / 5, truncated by the int cast below. Example: 8
        // + 2 gives 2 debuffs per target, while 4 + 0 gives 0.
        float effectDebuffCount = this.effectData.value01 + this.effectData.value01Factor;
        effectDebuffCount /= 5;    //5で割り出してきた

        foreach (MultiTarget multi in _multiTargetList)
        {
            if (multi.target == null)
            {
                //対象がnull
                continue;
            }
            if (multi.target.DropOut)
            {
                continue;
            }
            //状態異常を解除する
            int removeCount = multi.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Debuff, (int)effectDebuffCount, true);
        }
        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }
    private void RecoverMP(int hitCount, int totalHitCount)
    {
        this.startTurnNo = GameStage.instance.currentTurnNo;
        this.remainTurn = _affectTurnCount - 1;
        // Turn bookkeeping is reset first, then each live target receives this hit's share, so
        // across all hits the full excuteSkillValue is restored.
        this.CalcMultiTargetHit(hitCount, totalHitCount);

        foreach (MultiTarget multi in _multiTargetList)
        {
            if (multi.target == null)
            {
                //対象がnull

                continue;
            }
            if (multi.target.DropOut)
            {
                continue;
            }
            float hit = multi.hitValue;
            multi.target.stats.RecoverMana(hit, null);
        }
        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    private void RecoverHP(int hitCount, int totalHitCount)
    {
        this.startTurnNo = (byte)GameStage.instance.currentTurnNo;
        this.remainTurn = _affectTurnCount - 1;
        
        this.CalcMultiTargetHit(hitCount, totalHitCount);


        foreach (MultiTarget multi in _multiTargetList)
        {
            if (multi.target == null)
            {
                //対象がnull
                continue;
            }
            if (multi.target.DropOut)
            {
                continue;
            }
            float hit = multi.hitValue;

            // The change cause records the floored amount while Healed receives the raw hit.
            // hitValue is already floored except for the remainder added on the last hit, so
            // FloorToInt only trims that remainder's fraction.
            StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, null, StatChangeCauseKind.TakeLordSkill, Mathf.FloorToInt(hit), this.effectData.crystalSkillEffectId, 0);
            multi.target.stats.Healed(hit, cause, StringTableManager.GetStringByLord(EffectStringVFXType.RecoveryHp));
        }
        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }

    /// <summary>
    /// Uses the same per-hit split as the recovery methods, applied as lord damage tagged with the
    /// effect id.
    /// </summary>
    private void AddDamage(int hitCount, int totalHitCount)
    {
        this.startTurnNo = GameStage.instance.currentTurnNo;
        this.remainTurn = _affectTurnCount - 1;

        this.CalcMultiTargetHit(hitCount, totalHitCount);

        foreach (MultiTarget multi in _multiTargetList)
        {
            if (multi.target == null)
            {
                //対象がnull
                continue;
            }
            if (multi.target.DropOut)
            {
                continue;
            }
            multi.target.stats.DamagedByLord(effectData.crystalSkillEffectId, multi.hitValue, StringTableManager.GetStringByLord(EffectStringVFXType.DotDamage));
            
        }
        this.ProcessEndLordSkill(hitCount, totalHitCount);
    }


    protected void ProcessEndLordSkill(int hitCount, int totalHitCount)
    {
        if (hitCount + 1 < totalHitCount)
        {
            return;
        }
    }

    /// <summary> キャラクターの効果をmulti.hitValueで設定する </summary>
    /// <param name="hitCount">ヒット回数</param>
    /// <param name="totalHitCount">総ヒット数</param>
    protected void CalcMultiTargetHit(int hitCount, int totalHitCount)
    {
        // Each hit gets floor(total / totalHitCount), and on the last hit any shortfall between
        // the total and accruedValue is added, so the hits sum to the total. Example: a total of
        // 10 over 3 hits gives 3, 3 and 3 + 1. This relies on accruedValue starting at 0, as the
        // target selectors set it.
        bool isFinal = false;

        if (hitCount + 1 >= totalHitCount)
        {
            isFinal = true;
        }

        foreach (MultiTarget multi in _multiTargetList)
        {
            multi.hitValue = Mathf.Floor(multi.excuteSkillValue / totalHitCount);
            multi.accruedValue += multi.hitValue;
            if (!isFinal)
            {
                continue;
            }

            if (multi.excuteSkillValue > multi.accruedValue)
            {
                multi.hitValue += (multi.excuteSkillValue - multi.accruedValue);
            }
        }
        
    }

    internal void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        // remainTurn drops on every call, whatever the camp; CrystalSkill forwards only System0
        // turn ends. The recovery ids keep no turn state beyond this counter.
        remainTurn -= 1;

        switch ((CrystalSkillEffectId)this.effectData.crystalSkillEffectId)
        {
            case CrystalSkillEffectId.APUpRate:
            case CrystalSkillEffectId.APUpRate2:
            case CrystalSkillEffectId.DamageTakenDownRate:
            case CrystalSkillEffectId.DGRUpConst:
            case CrystalSkillEffectId.MoveUp:
            case CrystalSkillEffectId.GhostWalk:
                //全体バフ/デバフ
                this.checkFinishRemainTurnInflunce( campType, turnNo );
                break;
            case CrystalSkillEffectId.RecoverManaByRate:
            case CrystalSkillEffectId.HealDependsOnMaxHp:
                break;
        }
    }
}
