/*
 * Models one castable skill built from a CrystalSkillInfo row. The constructor turns up to four
 * effect slots into CrystalSkillEffect objects, and the other methods drive those effects through
 * a cast. Action first spawns the CrystalSkillPlayer at the current member's tile and spends one
 * use. It then shows the skill title and has each effect pick its targets and precompute its
 * values. TakeCrystalSkill applies the effects hit by hit, OnEndTurnCamp ages them at System0 turn
 * ends, and OnFinishDungeon drops them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CrystalSkill
{
    /// <summary>
    /// Hidden parameterless constructor, so every instance comes from the data-driven constructor
    /// below.
    /// </summary>
    private CrystalSkill() { }

    public const int MaxSkillEffectNum = 4;
    protected const int enableUseCountMax = 1;

    protected readonly CrystalSkillInfo data;
    private int _remainTurn = 0;
    private int skilllevel = 0;
    /// <summary>
    /// Held as an ObscuredInt from the anti-cheat library; the getters convert it back to int.
    /// </summary>
    private ObscuredInt enableUseCount = 0;

    /// <summary>
    /// Capacity matches the four effect slots. Skipped slots leave fewer entries, so list indexes
    /// need not match slot numbers.
    /// </summary>
    public List<CrystalSkillEffect> crystalSkillEffectList = new List<CrystalSkillEffect>(MaxSkillEffectNum);

    public CrystalSkill(CrystalSkillInfo guildInfoData, int level)
    {
        data = guildInfoData;

        // A slot is skipped when Global.IsInvalidValue rejects its effect id or target byte, when
        // the target is 5 or more, or when CrystalSkillDataManager has no data for the id.
        // Example: slots with targets 0, 7, 2 and 1 yield three effects.
        for( int i = 0; i < MaxSkillEffectNum; i++)
        {
            int effectId = GetEffectId(i);
            if( Global.IsInvalidValue(effectId) == true)
            {
                //継続効果がない場合はスキルを生成しない
                continue;
            }
            byte target = GetTargetType( i );
            if( Global.IsInvalidValue(target) == true ||
                (5 <= target ) )
            {
                continue;
            }
            var effectData = CrystalSkillDataManager.GetData(effectId);
            if (effectData == null)
                continue;

            CrystalSkillEffect effect = new CrystalSkillEffect((CrystalSkillTargetType)target, effectData, guildInfoData, this);
            crystalSkillEffectList.Add(effect);
        }

        // The level is stored after the effects are built, which is enough because effects read
        // Skilllevel only later, when they compute values.
        skilllevel = level;

        // Each new skill starts with enableUseCountMax uses, and this also fires the lord gauge
        // refresh.
        SetEnableUseCount(CrystalSkill.enableUseCountMax);
    }

    public CrystalSkillInfo Data { get { return data; } }
    public int remainTurn { get { return _remainTurn; } protected set { _remainTurn = value; } }

    public int Skilllevel { get { return skilllevel; } }
    public int EnableUseCount { get { return enableUseCount; } }
    public bool EnableUse { get { return (int)enableUseCount > 0; } }

    /// <summary>
    /// Every change to the use count raises an immediate LordGauge update through EventGenerator,
    /// so the gauge display follows the count.
    /// </summary>
    public void SetEnableUseCount(int value)
    {
        enableUseCount = (ObscuredInt)value;
        EventGenerator.instance.UpdateLordInfo(LordFlag.LordGauge, LordFlagParameter.LordGaugeImmediatelyUpdate);
    }
    public void ResetEnableUseCount()
    {
        SetEnableUseCount(CrystalSkill.enableUseCountMax);
    }

    /// <summary>
    /// Maps slot index 0–3 to the matching effectNNId field; any other index gives -1.
    /// </summary>
    public int GetEffectId(int index)
    {
        switch ( index )
        {
            case 0: return data.effect01Id;
            case 1: return data.effect02Id;
            case 2: return data.effect03Id;
            case 3: return data.effect04Id;
        }
        return -1;
    }
    /// <summary>
    /// Same mapping for target bytes. Out-of-range indexes give Byte.MaxValue, which the
    /// constructor's 5-or-more check also rejects.
    /// </summary>
    public byte GetTargetType(int index)
    {
        switch (index)
        {
            case 0: return data.effect01Target;
            case 1: return data.effect02Target;
            case 2: return data.effect03Target;
            case 3: return data.effect04Target;
        }
        return Byte.MaxValue;
    }

    public void Init(LordData lordData)
    {
    }
    /// <summary>
    /// Starts a cast. If the caster display cannot be set up, it logs and returns false without
    /// running any effect. On success each effect selects its targets and precomputes values, while
    /// the actual healing or buffs happen later in TakeCrystalSkill.
    /// </summary>
    public bool Action()
    {
        bool result = CallCrystalSkillPlayer();
        if (!result)
        {
            Debug.LogError("CallCrystalSkillPlayer() == false");
            return false;
        }

        GUIManager.instance.uiGameGUI.ShowLordSkillTitle(data.skillName);

        CastCrystalSkillInfo info = new CastCrystalSkillInfo();

        for (int i = 0; i < crystalSkillEffectList.Count; i++)
        {
            CrystalSkillEffect effect = crystalSkillEffectList[i];
            if (effect == null) continue;

            effect.Action();

        }

        return true;
    }

    /// <summary>
    /// Forwards one hit to every effect. hitCount is zero-based, so the effects treat hitCount + 1
    /// == totalHitCount as the last hit.
    /// </summary>
    public virtual void TakeCrystalSkill(int hitCount, int totalHitCount)
    {
        for (int i = 0; i < crystalSkillEffectList.Count; i++)
        {
            CrystalSkillEffect effect = crystalSkillEffectList[i];
            if (effect == null) continue;
            effect.TakeSkill(hitCount, totalHitCount);
        }
    }

    /// <summary>
    /// Only System0 turn ends reach the effects, so their remainTurn counters and expiry checks
    /// advance once per System0 turn end.
    /// </summary>
    public virtual void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        if( campType!=GameCampType.System0) 
        { 
            return;
        }
        foreach( CrystalSkillEffect effect in crystalSkillEffectList)
        {
            if (effect != null)
            {
                effect.OnEndTurnCamp(campType, turnNo);
            }
        }
    }
    /// <summary>
    /// Clearing the list detaches all effects, so later TakeCrystalSkill and OnEndTurnCamp calls
    /// reach no effects.
    /// </summary>
    public virtual void OnFinishDungeon()
    {
        Release();
    }

    /// <summary> 使用時の表示等を行う </summary>
    private bool CallCrystalSkillPlayer()
    {
        // Every early return leaves the use count untouched: no current member, a dropped-out
        // member, no tile, a failed spawn, or a spawned object that is not a LordPlayer.
        Character current = GameStage.instance.currentMember;
        if (current == null) { return false; }
        if (current.DropOut) { return false; }

        //常に上に表示
        current.UnsetGameObjectMarks(true);

        GameMapTile currentTile = current.assets.tile;
        if (currentTile == null) { return false; }

        int skillId = Data.crystalSkillId;

        //グローバルに持っているキャメラでローカルに持つ変数は不要
        GameCamera.MoveTo(currentTile, 0f, 0f, true);

        Character result = GameStage.instance.SpawnObject(StageObjectType.CrystalSkillPlayer, skillId, currentTile, DirectionType.Front, 1f, "CrystalSkillPlayer");
        if (result == null) { return false;}

        LordPlayer lordPlayer = result as LordPlayer;        
        if (lordPlayer == null) { return false; }
        
        // Reuses a CrystalPlayerAction already on the spawned object, or adds one.
        CrystalPlayerAction action = lordPlayer.gameObject.GetComponent<CrystalPlayerAction>();
        if (action == null)
        {
            action = lordPlayer.gameObject.AddComponent<CrystalPlayerAction>();
        }

        //Data.shaderOffに演出シェーダーをかける陣営が入ってる
        GameCampType affectedCampType = GameCampType.MaxNum;
        // shaderOff values 1, 2 and 3 pick Player0, Opponent0 and System0; any other value leaves
        // MaxNum.
        switch (Data.shaderOff)
        {
            case 1:
                affectedCampType = GameCampType.Player0;
                break;
            case 2:
                affectedCampType = GameCampType.Opponent0;
                break;
            case 3:
                affectedCampType = GameCampType.System0;
                break;
        }

        action.Init(lordPlayer, Data.crystalSkillId, this, affectedCampType);

        //等に使用が出了ならってここで回数を減らす
        SetEnableUseCount(Mathf.Max((int)enableUseCount - 1,0));

        return true;
    }

    private void Release()
    {
        crystalSkillEffectList.Clear();
    }

    public class CastCrystalSkillInfo
    {
        public List<MultiTarget> _multiTargets = new List<MultiTarget>();
    }
}
