/*
 * Plays the visual and sound sequence for a composition-style result, such as creature growth,
 * equipment and rune upgrades, PVP first-attack banners, hidden dungeon and box openings, and then
 * hands the end of that sequence back to the game. Each Play method first records composeType. It
 * then spawns a UI effect through EffectManager or instantiates a prefab, sets render queues
 * relative to a UIPanel, and subscribes to the spawned component's end events. Before the effect
 * is destroyed, OnBeforeDestory starts the fade animation and raises
 * OnComposeEffectBeforeDestroyEvent. When the effect is destroyed or completes,
 * OnOpenComposeResultPopup restores hidden GUI, may play a result effect, reports the recorded
 * composeType to EventGenerator and resets it to None. composeType is a single shared field, so a
 * second Play call before the first effect ends changes the type the first effect will report.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComposeDirectMananger : MonoBehaviour
{
    /// <summary>
    /// Assigned only by CreateFadeIn, which spawns the object inactive. OnBeforeDestory starts its
    /// animation, and Clear destroys its GameObject.
    /// </summary>
    private FullScreenAlphaAniGUI fadeinGUI; // FadeInOut 연출

    private ComposeTypes _composeType = ComposeTypes.None; // 합성 종류
    /// <summary>
    /// Written only inside this class, by each Play method, by Clear and by the result callback.
    /// OnOpenComposeResultPopup and EndCompose read it to know which compose kind is finishing.
    /// </summary>
    public ComposeTypes composeType { get { return _composeType; } private set { _composeType = value; } }

    /// <summary>
    /// Stored by PlayComposeDirect and cleared by Clear. Both StartComposeDirect overloads take a
    /// parameter of the same name that hides this field, so they use the argument instead.
    /// </summary>
    private GameObject composeParent = null;

    public delegate void OnComposeEffectBeforeDestroyHandler();
    /// <summary>
    /// Raised from OnBeforeDestory. That happens when an effect that subscribed
    /// OnBeforeDestroyEvent is about to be destroyed, or at once through ImmediatelyFinish when
    /// spawning fails. Rebirth, awakening, limit break, coocoo box and assemble stone effects never
    /// subscribe OnBeforeDestory on success, so this event does not fire for them.
    /// </summary>
    public event OnComposeEffectBeforeDestroyHandler OnComposeEffectBeforeDestroyEvent;

    // ------------------------------------------------------------------------------------------
    //  Unity Event
    // ------------------------------------------------------------------------------------------
    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void Start()
    {
    }

    void OnDestroy()
    {
    }

    // ------------------------------------------------------------------------------------------
    //  interface
    // ------------------------------------------------------------------------------------------
    public void Clear()
    {
        // Resets the recorded state so a later result callback or EndCompose sees
        // ComposeTypes.None. The fade object is destroyed through UtilFunc only when one was
        // created.
        composeType = ComposeTypes.None;

        composeParent = null;

        if (fadeinGUI != null)
        {
            UtilFunc.Destroy(fadeinGUI.gameObject);
        }
    }

    // 합성 연출
    public void PlayComposeDirect(ComposeTypes type, GameObject parent, ResultType resultType = ResultType.Good, PotentialGrade potentialGrade = PotentialGrade.None, bool isNotUseComposeParent = false)
    {
        // Type and parent are stored before any effect is spawned. If spawning fails,
        // ImmediatelyFinish runs synchronously inside StartComposeDirect and must already see the
        // right type to report.
        composeType = type;
        composeParent = parent;

        // Branches that only break, such as CreatureRebirth, CreatureAwakening and
        // EquipmentOptionChange, just record the type here. Their visuals come from the dedicated
        // Play methods below. Any type not listed also only records the type.
        switch (type)
        {
            // 크리쳐 재인식
            case ComposeTypes.CreatureRebirth:
                {
                    break;
                }
            // 크리쳐 각성
            case ComposeTypes.CreatureAwakening:
                {
                    break;
                }
            // 크리쳐 잠재력 강화
            case ComposeTypes.CreaturePotentialUpgrade:
                {
                    SoundManager.PlaySFX(UISoundType.PotentailUpgrade, gameObject);

                    EffectId effectId = EffectId.None;

                    // Grade1 through Grade5 map one to one onto ComposePotential1 through
                    // ComposePotential5. Any other grade, including the default None, leaves
                    // EffectId.None, which is still passed on to StartComposeDirect.
                    switch (potentialGrade)
                    {
                        case PotentialGrade.Grade1: effectId = EffectId.ComposePotential1; break;
                        case PotentialGrade.Grade2: effectId = EffectId.ComposePotential2; break;
                        case PotentialGrade.Grade3: effectId = EffectId.ComposePotential3; break;
                        case PotentialGrade.Grade4: effectId = EffectId.ComposePotential4; break;
                        case PotentialGrade.Grade5: effectId = EffectId.ComposePotential5; break;
                    }

                    StartComposeDirect(effectId, parent, setPosToZero: true, isNotUseComposeParent : isNotUseComposeParent);
                    break;
                }
            // 크리쳐 경험치상승 / 스킬상승
            case ComposeTypes.CreatureEXP:
            case ComposeTypes.SkillLevelUp:
                {
                    // 소모되는크리쳐 결과  성공시 : 1. 크리처연성1 → GOOD 2. 크리처연성2 → GREAT 3. 크리처연성3 → PERFECT
                    EffectId effectId = EffectId.None;

                    // Good maps to level 1, Great to level 2 and Perpect to level 3, each with its
                    // matching sound. Because resultType defaults to Good, a caller that omits it
                    // gets ComposeLevelup1. Fail leaves EffectId.None and plays no sound.
                    switch (resultType)
                    {
                        case ResultType.Good: effectId = EffectId.ComposeLevelup1; SoundManager.PlaySFX(UISoundType.HeroEXPCompose1, gameObject); break;
                        case ResultType.Great: effectId = EffectId.ComposeLevelup2; SoundManager.PlaySFX(UISoundType.HeroEXPCompose2, gameObject); break;
                        case ResultType.Perpect: effectId = EffectId.ComposeLevelup3; SoundManager.PlaySFX(UISoundType.HeroEXPCompose3, gameObject); break;
                    }

                    StartComposeDirect(effectId, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            // 장비 정련
            case ComposeTypes.EquipmentSmelt:
                {
                    // Smelt ignores resultType and always uses the level 1 effect and sound.
                    StartComposeDirect(EffectId.ComposeLevelup1, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    SoundManager.PlaySFX(UISoundType.HeroEXPCompose1, gameObject);
                    break;
                }
            // 장비 강화  level x
            case ComposeTypes.EquipmentGradeUP:
                {
                    EffectId effectId = EffectId.None;
                    // Good plays the success effect with UpgradeSuccess, Great plays the
                    // full-success effect with UpgradeSuccess10, and Fail plays the fail effect
                    // with UpgradeFail. Perpect matches none of these, so it passes EffectId.None
                    // and plays no sound.
                    if (resultType == ResultType.Good)
                    {
                        effectId = EffectId.EquipmentEnchantNoMaterialSuccess;
                        SoundManager.PlaySFX(UISoundType.UpgradeSuccess, gameObject);
                    }
                    else if (resultType == ResultType.Great)
                    {
                        effectId = EffectId.EquipmentEnchantNoMaterialFullSuccess;
                        SoundManager.PlaySFX(UISoundType.UpgradeSuccess10, gameObject);
                    }
                    else if(resultType == ResultType.Fail)
                    {
                        effectId = EffectId.EquipmentEnchantNoMaterialFail;
                        SoundManager.PlaySFX(UISoundType.UpgradeFail, gameObject);
                    }
                    StartComposeDirect(effectId, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            // 룬 강화
            case ComposeTypes.RuneGradeUP:
                {
                    EffectId effectId = EffectId.None;
                    // Runes reuse exactly the equipment enchant effects and sounds, with the same
                    // mapping from result to effect.
                    if (resultType == ResultType.Good)
                    {
                        effectId = EffectId.EquipmentEnchantNoMaterialSuccess;
                        SoundManager.PlaySFX(UISoundType.UpgradeSuccess, gameObject);
                    }
                    else if (resultType == ResultType.Great)
                    {
                        effectId = EffectId.EquipmentEnchantNoMaterialFullSuccess;
                        SoundManager.PlaySFX(UISoundType.UpgradeSuccess10, gameObject);
                    }
                    else if (resultType == ResultType.Fail)
                    {
                        effectId = EffectId.EquipmentEnchantNoMaterialFail;
                        SoundManager.PlaySFX(UISoundType.UpgradeFail, gameObject);
                    }
                    StartComposeDirect(effectId, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            // 장신구 유니크 옵션 변경
            case ComposeTypes.EquipmentOptionChange:
                {
                    break;
                }
            // 탐험단 레벨업
            case ComposeTypes.ExpeditionLevelUp:
                {
                    StartComposeDirect(EffectId.ComposeExpeditionLevelup, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            // 획득 크리처
            case ComposeTypes.OptainCreature:
                {
                    StartComposeDirect(EffectId.RewardIconEffectBig, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            // pvp 한쪽 선공
            case ComposeTypes.PVPLeftFirstAttack:
                {
                    StartComposeDirect(EffectId.PVPLeftFirstAttack1, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            // Each side has two variants. The second variant maps to the effect with the 2 suffix,
            // in the same way as the first.
            case ComposeTypes.PVPLeftFirstAttack2:
                {
                    StartComposeDirect(EffectId.PVPLeftFirstAttack2, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            case ComposeTypes.PVPRightFirstAttack:
                {
                    StartComposeDirect(EffectId.PVPRightFirstAttack1, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            case ComposeTypes.PVPRightFirstAttack2:
                {
                    StartComposeDirect(EffectId.PVPRightFirstAttack2, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            //히든 던전
            case ComposeTypes.HiddenDungeon:
            {
                    StartComposeDirect(EffectId.HideDungeon, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
            }
            //장비 전직 좌 우
            case ComposeTypes.EquipDivertLeft:
                {
                    StartComposeDirect(EffectId.EquipDivertLeft, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            case ComposeTypes.EquipDivertRight:
                {
                    StartComposeDirect(EffectId.EquipDivertRight, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            case ComposeTypes.EquipDivertResult:
                {
                    StartComposeDirect(EffectId.EquipDivertResult, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            //소울기어 소환
            case ComposeTypes.SoulGearSummon:
                {
                    StartComposeDirect(EffectId.SoulGearSummon, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
            //소울기어 소환 흑부적
            case ComposeTypes.SoulGearSummonForMark:
                {
                    StartComposeDirect(EffectId.SoulGearSummonForMark, parent, setPosToZero: true, isNotUseComposeParent: isNotUseComposeParent);
                    break;
                }
        }
    }
    /// <summary>
    /// Fallback for when an effect cannot be spawned, so EventGenerator and before-destroy
    /// listeners still get their completion signals. The result callback runs first, so composeType
    /// is already None by the time the before-destroy listeners run.
    /// </summary>
    private void ImmediatelyFinish()
    {
        OnOpenComposeResultPopup();
        OnBeforeDestory();
    }
    public void PlayComposeEquipOptionChange(long instanceID, UIPanel panel, GameObject parent)
    {
        composeType = ComposeTypes.EquipmentOptionChange;
        // The effect is spawned directly under the caller's parent and never moved under this
        // manager.
        GameObject go = EffectManager.PlayUIEffect(EffectId.EquipmentOptionChange01, parent, true, true);
        if (go == null)
        {
            ImmediatelyFinish();
            return;
        }
        // Unlike the other multi-layer methods, this one adds the render queue helper when the
        // effect lacks it. It then places the effect's renderers at an offset of 100 relative to
        // the given panel.
        NGUISetRenderQueue nGUISetRenderQueue = go.GetComponent<NGUISetRenderQueue>();
        if (nGUISetRenderQueue == null)
        {
            nGUISetRenderQueue = go.AddComponent<NGUISetRenderQueue>();
        }
        int renderQueue = nGUISetRenderQueue.SetRenderQueueAllRenderer(panel, 100);
        ComposeDirectGUI comeposDirect = go.GetComponent<ComposeDirectGUI>();
        if (go != null)
        {
            // Both end events are wired, so this compose gets the fade, the external
            // before-destroy event and the result callback.
            comeposDirect.OnDestroyEvent += OnOpenComposeResultPopup;
            comeposDirect.OnBeforeDestroyEvent += OnBeforeDestory;
        }
        else
        {            
        }
        // The sound is delayed to the end of the frame by a coroutine on this component. If this
        // GameObject is deactivated before then, Unity stops the coroutine and the sound does not
        // play.
        StartCoroutine(PlayOptionChangeSound());
    }

    /// <summary>
    /// Waits one end-of-frame tick, then plays the option-change sound attached to this manager's
    /// GameObject.
    /// </summary>
    IEnumerator PlayOptionChangeSound()
    {
        yield return new WaitForEndOfFrame();
        SoundManager.PlaySFX(UISoundType.EquipOptionChangeRecreation, gameObject);
    }

    /// <summary>
    /// Spawns three layered effects under the panel. The first gets queue offset 100, and each
    /// later layer is set from the value returned by the previous layer's call minus 4500. If any
    /// layer fails to spawn, the method finishes at once, and the layers already spawned stay in
    /// place.
    /// </summary>
    public void PlayComposeEquipSmelt(UIPanel parent)
    {
        composeType = ComposeTypes.EquipmentSmelt;
        GameObject go = EffectManager.PlayUIEffect(EffectId.ComposeEquipmentSmelt1, parent.gameObject, true, true);

        if (go == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue = go.GetComponent<NGUISetRenderQueue>();
        int renderQueue = nGUISetRenderQueue.SetRenderQueueAllRenderer(parent, 100);        
        GameObject go2 = EffectManager.PlayUIEffect(EffectId.ComposeEquipmentSmelt3, parent.gameObject, true, true);

        if (go2 == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue2 = go2.GetComponent<NGUISetRenderQueue>();
        renderQueue = nGUISetRenderQueue2.SetRenderQueueAllRenderer(parent, renderQueue - 4500);
        GameObject go3 = EffectManager.PlayUIEffect(EffectId.ComposeEquipmentSmelt4, parent.gameObject, true, true);
        if (go3 == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue3 = go3.GetComponent<NGUISetRenderQueue>();
        renderQueue = nGUISetRenderQueue3.SetRenderQueueAllRenderer(parent, renderQueue - 4500);
        // The sound only plays once all three layers exist.
        SoundManager.PlaySFX(UISoundType.EquipmentSmelt, gameObject);
        // The first layer drives the smelt animation and carries the ComposeDirectGUI whose events
        // end the compose.
        ComposeDirectEquipSmeltGUI fxEquipRefine = go.GetComponent<ComposeDirectEquipSmeltGUI>();
        if (fxEquipRefine != null)
        {
            fxEquipRefine.SetSmeltDirect();
        }
        else
        {            
        }
        ComposeDirectGUI comeposDirect = fxEquipRefine.GetComponent<ComposeDirectGUI>();
        if (go != null)
        {
            comeposDirect.OnDestroyEvent += OnOpenComposeResultPopup;
            comeposDirect.OnBeforeDestroyEvent += OnBeforeDestory;
        }
        else
        {
        }
    }

    /// <summary>
    /// Same three-layer structure and queue chaining as the smelt method, with the transcend
    /// effects, the transcend sound and SetTranscendDirect on the first layer.
    /// </summary>
    public void PlayComposeEquipTransend(UIPanel parent)
    {
        composeType = ComposeTypes.EquipTranscend;
        GameObject go = EffectManager.PlayUIEffect(EffectId.EquipTranscend, parent.gameObject, true, true);

        if (go == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue = go.GetComponent<NGUISetRenderQueue>();
        int renderQueue = nGUISetRenderQueue.SetRenderQueueAllRenderer(parent, 100);
        GameObject go2 = EffectManager.PlayUIEffect(EffectId.EquipTranscend2, parent.gameObject, true, true);

        if (go2 == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue2 = go2.GetComponent<NGUISetRenderQueue>();
        renderQueue = nGUISetRenderQueue2.SetRenderQueueAllRenderer(parent, renderQueue - 4500);
        GameObject go3 = EffectManager.PlayUIEffect(EffectId.EquipTranscend3, parent.gameObject, true, true);
        if (go3 == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue3 = go3.GetComponent<NGUISetRenderQueue>();
        renderQueue = nGUISetRenderQueue3.SetRenderQueueAllRenderer(parent, renderQueue - 4500);
        SoundManager.PlaySFX(UISoundType.EquipTranscend, gameObject);
        ComposeDirectEquipSmeltGUI fxEquipRefine = go.GetComponent<ComposeDirectEquipSmeltGUI>();
        if (fxEquipRefine != null)
        {
            fxEquipRefine.SetTranscendDirect();
        }
        else
        {
        }
        ComposeDirectGUI comeposDirect = fxEquipRefine.GetComponent<ComposeDirectGUI>();
        if (go != null)
        {
            comeposDirect.OnDestroyEvent += OnOpenComposeResultPopup;
            comeposDirect.OnBeforeDestroyEvent += OnBeforeDestory;
        }
        else
        {
        }
    }

    // 쿠쿠주머니를 획득하면 오픈 연출을 재생한다
    public void PlayCoocooBox(UIPanel parent, RewardIcon rewardIcon, CoocooBoxOpen.OnIconSettleHandler iconSettleHandler)
    {
        // Completion comes from CoocooBox's OnCompleteEvent rather than a ComposeDirectGUI. On
        // success this reaches the result callback but not OnBeforeDestory.
        composeType = ComposeTypes.CoocooBoxOpen;
        GameObject go = EffectManager.PlayUIEffect(EffectId.CoocooBoxOpenUI, parent.gameObject, true, true);
        if (go == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue = go.GetComponent<NGUISetRenderQueue>();
        nGUISetRenderQueue.SetRenderQueueAllRenderer(parent, 100);
        CoocooBoxOpen boxOpen = go.GetComponent<CoocooBoxOpen>();
        // The caller's handler is invoked by the box component when the reward icon settles. The
        // icon and panel are handed to the component after both subscriptions.
        boxOpen.OnIconSettleEvent += iconSettleHandler;
        boxOpen.OnCompleteEvent += OnOpenComposeResultPopup;
        boxOpen.rewardIcon = rewardIcon;
        boxOpen.parentPanel = parent;        
    }

    // 장비 1성을 추초한다 
    public void PlayEquipAssembleStone(UIPanel parent, EquipmentDisassemleStone.OnIconSettleHandler iconSettleHandler)
    {
        // Follows the coocoo box pattern: the caller's settle handler plus the result callback on
        // completion, with no reward icon passed.
        composeType = ComposeTypes.EquipAssembleStone;
        GameObject go = EffectManager.PlayUIEffect(EffectId.EquipAlchemy, parent.gameObject, true, true);
        if (go == null)
        {
            ImmediatelyFinish();
            return;
        }
        NGUISetRenderQueue nGUISetRenderQueue = go.GetComponent<NGUISetRenderQueue>();
        nGUISetRenderQueue.SetRenderQueueAllRenderer(parent, 100);
        EquipmentDisassemleStone boxOpen = go.GetComponent<EquipmentDisassemleStone>();
        boxOpen.OnIconSettleEvent += iconSettleHandler;
        boxOpen.OnCompleteEvent += OnOpenComposeResultPopup;        
    }

    // 크리쳐 재인식
    public void PlayComposeDirectRebirth(long instanceID, int beforeID, int afterID)
    {
        // Loads the prefab from the WidgetGUIPrefabs window and instantiates it at the scene root.
        // Setting parent to null and then copying the prefab's local position, rotation and scale
        // gives the copy the prefab's own layout at root level.
        composeType = ComposeTypes.CreatureRebirth;
        //  resource
        WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        ComposeDirectRebirthGUI prefab = widget.rebirthDirect;

        //  #effect
        ComposeDirectRebirthGUI effect = Instantiate(prefab) as ComposeDirectRebirthGUI;
        effect.transform.parent = null;
        effect.transform.localPosition = prefab.transform.localPosition;
        effect.transform.localRotation = prefab.transform.localRotation;
        effect.transform.localScale = prefab.transform.localScale;

        if(effect != null)
        {
            // The instance ID and the before and after IDs are passed to the effect, which builds
            // its own display from them.
            effect.SetDirect(instanceID, beforeID, afterID);
        }
        else
        {
        }

        //  #event
        ComposeDirectGUI directGUI = effect.GetComponent<ComposeDirectGUI>();
        if (directGUI != null)
        {
            // Only the destroy event is wired, so this compose gets neither the fade animation nor
            // OnComposeEffectBeforeDestroyEvent.
            directGUI.OnDestroyEvent += OnOpenComposeResultPopup;
        }
        else
        {
        }

        //  #clean
        GUIManager.instance.SetActiveForDirect(false);
    }

    // 크리쳐 각성
    public void PlayComposeDirectAwakening(long instanceID, int beforeID, int afterID)
    {
        // Same flow as rebirth, using the awakening prefab. GUI hidden here is restored by the
        // result callback through isActiveOffDirect.
        composeType = ComposeTypes.CreatureAwakening;
        //  resource
        WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        ComposeDirectAwakeningGUI prefab = widget.awakeningDirect;

        //  #effect
        ComposeDirectAwakeningGUI effect = Instantiate(prefab) as ComposeDirectAwakeningGUI;
        effect.transform.parent = null;
        effect.transform.localPosition = prefab.transform.localPosition;
        effect.transform.localRotation = prefab.transform.localRotation;
        effect.transform.localScale = prefab.transform.localScale;

        if (effect != null)
        {
            effect.SetDirect(instanceID, beforeID, afterID);
        }
        else
        {
        }

        //  #event
        ComposeDirectGUI directGUI = effect.GetComponent<ComposeDirectGUI>();
        if (directGUI != null)
        {
            directGUI.OnDestroyEvent += OnOpenComposeResultPopup;
        }
        else
        {
        }

        //  #clean
        GUIManager.instance.SetActiveForDirect(false);
    }

    // 리미트 브래이크
    public void PlayComposeDirectLimitBreak(long instanceID, int currentLevel, int maxLevel)
    {
        // Same flow as rebirth, using the limit break prefab, which receives the current and max
        // level instead of before and after IDs.
        composeType = ComposeTypes.CreatureLimitBreak;
        //  resource
        WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        ComposeDirectLimitBreakGUI prefab = widget.limitBreakDirect;

        //  #effect
        ComposeDirectLimitBreakGUI effect = Instantiate(prefab) as ComposeDirectLimitBreakGUI;
        effect.transform.parent = null;
        effect.transform.localPosition = prefab.transform.localPosition;
        effect.transform.localRotation = prefab.transform.localRotation;
        effect.transform.localScale = prefab.transform.localScale;

        if (effect != null)
        {
            effect.SetDirect(instanceID, currentLevel, maxLevel);
        }
        else
        {
        }

        //  #event
        ComposeDirectGUI directGUI = effect.GetComponent<ComposeDirectGUI>();
        if (directGUI != null)
        {
            directGUI.OnDestroyEvent += OnOpenComposeResultPopup;
        }
        else
        {
        }

        //  #clean
        GUIManager.instance.SetActiveForDirect(false);
    }

    // 합성 효과 시작 / 연출 방식의 연출 =  UIEffect
    private void StartComposeDirect(EffectId effectID, GameObject composeParent, bool setPosToZero = true, bool isNotUseComposeParent = false)
    {
        // Spawns under this manager and then moves the effect under composeParent to zero its
        // local position there. Unless isNotUseComposeParent is set, it then moves the effect back
        // under this manager. Assigning Transform.parent keeps world position, so the effect stays
        // at composeParent's origin while this manager owns it. With the flag set, the effect
        // remains a child of composeParent and is destroyed along with it.
        GameObject eft = EffectManager.PlayUIEffect(effectID, gameObject, true, true);
        if (eft == null)
        {
            ImmediatelyFinish();
            return;
        }

        eft.transform.parent = composeParent.transform;
        {
            Vector3 localPos = eft.transform.localPosition;
            // With setPosToZero false, the effect keeps the local offset it got from reparenting.
            // Every call in this class passes true.
            if (setPosToZero)
            {
                localPos.x = 0;
                localPos.y = 0;
                localPos.z = 0;
            }
            eft.transform.localPosition = localPos;
        }

        // An effect without ComposeDirectGUI gets no end callbacks, so its result is never
        // reported.
        ComposeDirectGUI directGUI = eft.GetComponent<ComposeDirectGUI>();
        if (directGUI != null)
        {
            directGUI.OnDestroyEvent += OnOpenComposeResultPopup;
            directGUI.OnBeforeDestroyEvent += OnBeforeDestory;
        }

        if (!isNotUseComposeParent)
        {
            eft.transform.parent = gameObject.transform;
        }
    }

    // 합성 효과 시작 / FadeInOut 방식의 연출
    private void StartComposeDirect(ComposeDirectGUI effectGO, GameObject composeParent)
    {
        // Instantiates a ComposeDirectGUI prefab, places it under composeParent through
        // UtilFunc.SetTransform and wires both end events. It then zeroes the position, activates
        // it, sets the render queue and finally moves it under this manager, keeping its world
        // position.
        ComposeDirectGUI composeEffect = Instantiate(effectGO) as ComposeDirectGUI;

        UtilFunc.SetTransform(composeEffect.gameObject, composeParent.transform, composeEffect.transform);
        composeEffect.OnDestroyEvent += OnOpenComposeResultPopup;
        composeEffect.OnBeforeDestroyEvent += OnBeforeDestory;

        composeEffect.transform.localPosition = Vector3.zero;
        composeEffect.gameObject.SetActive(true);

        // 연출의 최상단 rendering queue를 가진 panel을 찾아, 연출 오브젝트의 renderer의 queue를 설정
        UIPanel panel = NGUITools.FindInParents<UIPanel>(composeParent);
        // If composeParent has no UIPanel ancestor, no queue helper is added and the renderers
        // keep the queues they already had.
        if (panel != null)
        {
            NGUISetRenderQueue setQueue = composeEffect.gameObject.AddComponent<NGUISetRenderQueue>();
            setQueue.SetRenderQueue(panel, 100);
        }

        composeEffect.transform.parent = gameObject.transform;
    }

    // fadeinout
    private void CreateFadeIn(EffectId effectID)
    {
        // Spawns the fade effect under this manager and keeps it inactive until OnBeforeDestory
        // calls OnAni. If spawning fails, fadeinGUI keeps whatever value it had before.
        GameObject eft = EffectManager.PlayUIEffect(effectID, transform.gameObject, true, true);
        if (eft == null)
        {
            return;
        }

        fadeinGUI = eft.GetComponent<FullScreenAlphaAniGUI>();
        fadeinGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the fade first and then notifies external listeners. The null checks let this run
    /// with no fade object and no subscribers.
    /// </summary>
    private void OnBeforeDestory()
    {
        if (fadeinGUI != null)
        {
            fadeinGUI.OnAni();           
        }
        if(OnComposeEffectBeforeDestroyEvent != null)
        {
            OnComposeEffectBeforeDestroyEvent();
        }
        
    }

    // 연출 화면에서 결과 팝업화면으로 넘어간다
    private void OnOpenComposeResultPopup()
    {
        // 연출용 SetActive off시 setActive on을 실행합니다.
        if (GUIManager.instance.isActiveOffDirect)
        {
            // Undoes the SetActiveForDirect(false) issued by the rebirth, awakening and limit
            // break methods.
            GUIManager.instance.SetActiveForDirect(true);
        }
        
        EffectId effectID = EffectId.None;
        // Only SkillLevelUp plays a follow-up result effect. CreatureEXP shares its compose
        // effects but gets none here.
        switch (composeType)
        {
            case ComposeTypes.SkillLevelUp:
                {
                    effectID = EffectId.ComposeLevelupResult;
                    break;
                }
        }

        GameObject effectParent = null;
        if (effectID != EffectId.None)
        {
            effectParent = EffectManager.PlayUIEffect(effectID, transform.gameObject, true, true);
        }

        // Reports the type recorded when the compose started. This runs before the reset, so
        // EventGenerator receives the real type rather than None.
        EventGenerator.instance.UpdateEndComposeResult(composeType);

        // After this reset, a repeated callback or a later EndCompose acts on ComposeTypes.None.
        // EndCompose therefore has to run before the effect finishes if it should clear the
        // results for this compose.
        composeType = ComposeTypes.None;
    }


    //  #result
    public void EndCompose()
    {
        //  Get Result Data
        ItemTransfromResultContainer.instance.ClearResultAsComposeType(composeType);

    }
}
