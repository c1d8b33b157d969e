/*
 * Plays the camera and slow-motion sequence of an awakening attack, then reports the direction
 * finished and destroys its own object. Direction starts a coroutine that zooms in on the target,
 * slows time for a fixed real duration, restores the time scale and zooms back out. The completion
 * callback of the zoom-out ends the direction. Cancel stops the coroutine and snaps the camera and
 * time scale back instead.
 */
using UnityEngine;
using System.Collections;

public class DirectionAwakaningAttack : DirectionBase
{
    /// <summary>
    /// A value of -1 marks that no time scale has been captured yet; Cancel checks it before
    /// restoring.
    /// </summary>
    float                   oldTimeScale = -1.0f;

    void OnDestroy()
    {
        // The handler is added only after the zoom-out starts, so it is removed here to keep the
        // camera from calling a destroyed object.
        if (GameCamera.instance != null)
        {
            GameCamera.instance.OnFinishComplete -= new GameCamera.DelegateFinishComplete(OnFinishZoom);
        }
    }

    public void Direction(int directionID, Character caster, Skill castSkill, GameMapTile castTargetTile, bool targetIsDead)
    {
        StartCoroutine(ExcuteAwakeningAttack(directionID, caster, castSkill, castTargetTile, targetIsDead));
    }

    IEnumerator ExcuteAwakeningAttack(int directionID, Character caster, Skill castSkill, GameMapTile castTargetTile, bool targetIsDead)
    {
        GameCamera.instance.FinalizeTween();

        float   criticalZoonInTime      = GameRule.instance.criticalZoonInTime;
        float   criticalZoonOutTime     = GameRule.instance.criticalZoonOutTime;
        float   criticalZoonInMultiple  = GameRule.instance.criticalZoonInMultiple;
        float   criticalTimeScale       = GameRule.instance.criticalTimeScale;
        float   criticalTimeKeepTime    = GameRule.instance.criticalTimeKeepTime;

        oldTimeScale            = Time.timeScale;

        // Long-range skills center the camera on the target tile alone; shorter ones frame the
        // caster and the target together.
        if(castSkill.data.range > GameRule.instance.criticalLongDistance)
        {
            GameCamera.MoveTo(castTargetTile, 0.0f, 0.0f, false);
        }
        else
        {
            GameCamera.MoveToBetween(caster.assets.tile, castTargetTile, 0.0f, 0.0f, false);
        }
        GameCamera.Zoom(criticalZoonInMultiple, criticalZoonInTime, 0.0f);

        if(targetIsDead == true)
        {
            ShowHitEffect(castTargetTile);
        }
        
        yield return new WaitForSeconds(criticalZoonInTime);

        GameRule.instance.Vibrate();
        Time.timeScale          = criticalTimeScale;
        // WaitForSeconds counts scaled time, so with timeScale at criticalTimeScale this wait
        // lasts criticalTimeKeepTime / dungeonTimeScale real seconds: with keep 1, scale 0.2 and
        // dungeon 2, it waits 0.1 scaled seconds, which is 0.5 real seconds.
        yield return new WaitForSeconds(criticalTimeKeepTime * criticalTimeScale / GameConfig.instance.dungeonTimeScale);

        // The last direction returns to the dungeon's configured speed rather than to the scale
        // captured at the start.
        if (DirectionManager.instance.IsLastDirection(directionID) == true)
        {
            Time.timeScale          = GameConfig.instance.dungeonTimeScale;    
        }
        else
        {
            Time.timeScale          = oldTimeScale;
        }
        GameCamera.instance.FinalizeTween();
        GameCamera.Zoom(DirectionManager.instance.oldCriticalCameraOrthoSize, criticalZoonOutTime, 0.0f);
        GameCamera.instance.OnFinishComplete        += OnFinishZoom;
    }

    void ShowHitEffect(GameMapTile castTargetTile)
    {
        EffectId                effectID        = EffectId.ETC_AwakenAfter_00;
        GameObject              targetGameObject;
        // Falls back to the stage object when the tile has no character object to attach the
        // effect to.
        if (castTargetTile != null && castTargetTile.character != null && castTargetTile.character.gameObject != null)
        {
            targetGameObject = castTargetTile.character.gameObject;
        }
        else
        {
            targetGameObject = GameStage.instance.gameObject;
        }

        EffectManager.PlayEffect(effectID, targetGameObject);
    }

    void OnFinishZoom()
    {
        EventGenerator.instance.UpdateGameDirection(GameDirectionEvent.Finish, directionID);
        UtilFunc.Destroy(this.gameObject);
    }

    public override void Cancel()
    {
        base.Cancel();
        StopAllCoroutines();

        GameCamera.instance.FinalizeTween();
        GameCamera.instance.SetOrthoSize(DirectionManager.instance.oldCriticalCameraOrthoSize);

        if (DirectionManager.instance.IsLastDirection(directionID) == true)
        {
            Time.timeScale          = GameConfig.instance.dungeonTimeScale;    
        }
        else if (Global.IsValidValue(oldTimeScale))
        {
            Time.timeScale          = oldTimeScale;
        }
    }
}
