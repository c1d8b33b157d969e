/*
 * Draws the lord or guild skill gauge as a row of segment objects, where segment i is lit when i
 * is below the gauge value. StartGame and UpdateGaugeNoDirect set the segments directly.
 * UpdateGauge animates from the last shown count up to the current gauge, with an effect and a
 * sound for each new segment. beforeCount holds the last shown count and is shared by all of these
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LordSkillGaugeGUI : MonoBehaviour
{
    /// <summary>
    /// This is the number of segments last shown lit. The animation starts from this value.
    /// </summary>
    private int beforeCount = 0;

    /// <summary>
    /// These are the segment objects in order. Index i is lit when i is below the gauge value.
    /// </summary>
    [SerializeField] private GameObject[] uiEffectParents = new GameObject[15];
    /// <summary>
    /// Fill effects spawned by ShowEffectFrontToPanel are collected here. DestroyEffects destroys
    /// them.
    /// </summary>
    private List<GameObject> effects = new List<GameObject>();

    private void Awake()
    {
       
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        
    }

    private void Start()
    {
        
    }

    private void OnDestroy()
    {
        this.DestroyEffects();
    }

    /// <summary>
    /// The gauge is hidden in world boss stages and while the stage's skill function cannot be
    /// cast. Otherwise the segments are set without animation; a gauge of 4, for example, lights
    /// segments 0 to 3.
    /// </summary>
    public void StartGame()
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            if (!GuildSkillManager.instance.IsCastableGuildSkillFunction())
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
        }
        else if (GameStage.instance.stageType == GameStageType.WorldBoss)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            if (!LordActiveSkillManager.instance.IsCastableLordSkillFunction())
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
        }
        int lordGauge = LordUserManager.instance.lordData.lordGauge;
        this.beforeCount = lordGauge;
        for (int i = 0; i < uiEffectParents.Length; ++i)
        {
            if (i < this.beforeCount)
            {
                uiEffectParents[i].SetActive(true);
            }
            else
            {
                uiEffectParents[i].SetActive(false);
            }
        }
        DestroyEffects();
    }

    public void UpdateGauge()
    {
        this.AniLordSkillGauge(true);
    }

    public void UpdateGaugeNoDirect()
    {
        int lordGauge = LordUserManager.instance.lordData.lordGauge;
        beforeCount = lordGauge;
        for (int i = 0; i < uiEffectParents.Length; ++i)
        {
            if (i < beforeCount)
            {
                uiEffectParents[i].SetActive(true);
            }
            else
            {
                uiEffectParents[i].SetActive(false);
            }
        }
    }

    private void DestroyEffects()
    {
        if (this.effects == null)
        {
            return;
        }
        for (int i = 0; i < this.effects.Count; ++i)
        {
            if (this.effects[i] != null)
            {
                UnityEngine.Object.Destroy(this.effects[i].gameObject);
            }
        }
    }

    private void AniLordSkillGauge(bool isSound)
    {
        // A disabled or inactive gauge returns early, because a coroutine cannot start on an
        // inactive object.
        if (!this.enabled || !base.gameObject.activeInHierarchy)
        {
            return;
        }
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            if (!GuildSkillManager.instance.IsCastableGuildSkillFunction())
            {
                return;
            }
        }
        else if (GameStage.instance.stageType == GameStageType.WorldBoss)
        {
            return;
        }
        else
        {
            if (!LordActiveSkillManager.instance.IsCastableLordSkillFunction())
            {
                return;
            }
        }
        // Any running animation is stopped first, so only one animation runs and each new one
        // starts from the current beforeCount.
        base.StopAllCoroutines();
        base.StartCoroutine(this.LordGauseIncreseWithSound(LordUserManager.instance.lordData.lordGauge, isSound));
    }

    /// <summary>
    /// For example, with beforeCount 3 and after 6, segments 0 to 2 are shown first. Segments 3, 4
    /// and 5 then each get an effect and a sound, wait 0.1 seconds and light up, and beforeCount
    /// becomes 6. When after is lower, the loop does not run and the final pass turns the extra
    /// segments off.
    /// </summary>
    private IEnumerator LordGauseIncreseWithSound(int after, bool isSoundWithEffect)
    {
        this.DestroyEffects();
        for (int i = 0; i < uiEffectParents.Length; ++i)
        {
            if (i < beforeCount)
            {
                uiEffectParents[i].SetActive(true);
            }
            else
            {
                uiEffectParents[i].SetActive(false);
            }
        }

        for (int i = beforeCount; i < after && i < uiEffectParents.Length; ++i)
        {
            if (isSoundWithEffect)
            {
                this.ShowEffectFrontToPanel(i);
                SoundManager.PlaySFX(UISoundType.LordGauge, gameObject);
                yield return new WaitForSeconds(0.1f);
                uiEffectParents[i].SetActive(true);
            }
            else
            {
                uiEffectParents[i].SetActive(true);
            }
        }
        // If after is larger than the number of segments, the loop above stops at the last
        // segment.
        beforeCount = after;

        for (int i = 0; i < uiEffectParents.Length; ++i)
        {
            if (i < beforeCount)
            {
                uiEffectParents[i].SetActive(true);
            }
            else
            {
                uiEffectParents[i].SetActive(false);
            }
        }
    }

    private void ShowEffectFrontToPanel(int index)
    {
        // A null effect skips placement, so that segment gets no effect.
        GameObject effect = EffectManager.PlayUIEffect(EffectId.LordGaugeFill, gameObject, true, true);
        if (effect == null)
        {
            return;
        }
        Transform effetTrans = effect.transform;
        Transform gaugeParentTrans = this.uiEffectParents[index].transform;
        effetTrans.parent = gaugeParentTrans;
        Vector3 pos = Vector3.zero;
        // The effect is parented to the segment and placed at its origin, offset by -50 on z.
        pos.z = -50f;
        effetTrans.localPosition = pos;
        effect.gameObject.SetActive(true);

        this.effects.Add(effect);
        effect.gameObject.SetActive(true);
    }
}
