/*
 * Plays a lord's active skill as a timed sequence on the lord's character. Init raises the start
 * events, plays the cast effect and animation, dims the other characters and hides the battle UI.
 * Update then advances a clock in seconds and fires hit, damage and cast-voice events from the vfx
 * frame table as their times pass, until the end time set by PlayAnimation. At the end the UI
 * comes back and a coroutine restores tint and weather, destroys the lord character and closes the
 * skill through LordActiveSkillManager, the skill GUI and BattleManager. Update does nothing until
 * Init has loaded vfx.
 */
using UnityEngine;

public class LordPlayerAction : MonoBehaviour
{
    /// <summary>
    /// Every animation started here plays once.
    /// </summary>
    private WrapMode wrapMode { get { return WrapMode.Once; } }
    private float _extraAnimationTime;
    /// <summary>
    /// Extra seconds added to the clip length when endFrame is computed; taken from
    /// vfx.extraAniTime.
    /// </summary>
    private float extraAnimationTime
    {
        get { return _extraAnimationTime; }
        set { _extraAnimationTime = value; }
    }


    /// <summary>
    /// Next unplayed entry of each event kind in the vfx tables; each index advances by at most one
    /// per Update.
    /// </summary>
    private int hitFrameIndex = 0, damageFrameIndex = 0, castVoiceIndex = 0;
    private VfxInfo vfx = null;
    private Character owner;
    private GameObject ownerGo;
    private LordActiveSkill lordActiveSkillBase;

    /// <summary>
    /// Camera ortho size captured in Init and handed to the camera action.
    /// </summary>
    private float currentCamerasize;

    /// <summary>
    /// Camp passed to Init, kept so the coroutine can undo the same tinting.
    /// </summary>
    GameCampType offcamptype;


    /// <summary>
    /// True only when the skill lacks the ShakeCamera flag and no CameraActionBySkill was on this
    /// object; hit frames then shake the camera.
    /// </summary>
    private bool IsCameraShake;
    
    private float hitFrame { get; set; }
    private float damageFrame { get; set; }
    private float damageNumberFrame { get; set; }
    protected AnimationState animationState { get; private set; }
    private float endFrame { get; set; }
    /// <summary>
    /// Seconds since the skill started, compared with endFrame and the frame-table times.
    /// </summary>
    private float currentFrame { get; set; }

    private bool IsEndable()
    {
        return false;
    }

    public void OnDestroy()
    {
    }

    /// <summary>
    /// A null lordplayer returns before any event fires or state changes.
    /// </summary>
    public void Init(Character lordplayer, int skillid, LordActiveSkill lordActiveSkillBase,GameCampType camptype)
    {

        if(lordplayer == null)
        {
            return;
        }
        EventGenerator.instance.LordEvent(LordEventType.StartSkill, skillid);
        BattleManager.instance.OnStartLordSkillAct();
        ScoreManager.instance.AddLordSkillBonus();

        this.currentCamerasize = GameCamera.instance.orthoSize;


        int selectedID = Global.Infinite;

        this.owner = lordplayer;
        selectedID = skillid;
        this.lordActiveSkillBase = lordActiveSkillBase;

        // Read before the AddComponent below, so on a first Init the component is absent and only
        // the ShakeCamera flag decides.
        this.IsCameraShake = (UtilFunc.HasFlag(lordActiveSkillBase.flag, LordActiveSkillFlag.ShakeCamera) ||
            gameObject.GetComponent<CameraActionBySkill>() != null) ? false : true;

        this.offcamptype = camptype;
        this.ownerGo = this.owner.gameObject;
        if (this.owner.assets.template != null)
        {
            // Without a template or a matching entry, vfx stays null and Update never advances the
            // sequence.
            this.vfx = owner.assets.template.GetVfxInfoWithSkillId(selectedID);
            if (this.vfx != null)
            {
                this.extraAnimationTime = this.vfx.extraAniTime;
            }
        }
        
        if (this.vfx != null)
        {
            if (GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
            {
                EffectManager.PlayEffect(this.vfx.castPrefebName, this.ownerGo);
            }
            SoundManager.PlayEffect(this.vfx.castSound, this.ownerGo, false);
        }
        // The trailing digit of the clip name, or -1, tells the camera action which direction to
        // play.
        int animationID = this.SetPlayAnimation();

        CampShaderOnOff(offcamptype, false );
        CameraActionBySkill action = gameObject.GetComponent<CameraActionBySkill>();
        if(action == null)
        {
            action = gameObject.AddComponent<CameraActionBySkill>();
        }
        // The direction uses the manager's selectedBattleSkillID, not the skillid argument.
        action.PlayActionDirecting((LordActiveSkillIndex)LordActiveSkillManager.instance.selectedBattleSkillID, animationID, this.owner.assets.tile, this.currentCamerasize);
        if (GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
        {            
            GameStage.instance.SetWeatherEffectOnOff(false);
        }

        LordSkillGUI dlg = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
        dlg.ExcuteLordSkill();

        GameGUI gameGUI = GUIManager.instance.uiGameGUI;
        gameGUI.UIAsBattle();
        gameGUI.HideUIMenuAsBattle();

        gameGUI.PartGUIActive(GameGUIType.MyKingdomButton, false);
    }

    private void Update()
    {
        // Without vfx nothing advances here, so OnEndFrme never runs from this component.
        if (this.vfx == null)
        {
            return;
        }

        // Global.AniCompleteFrame marks a finished skill; OnEndFrme sets it so the end runs only
        // once.
        if (this.endFrame == Global.AniCompleteFrame)
        {
            return;
        }

        // currentFrame grows by Time.deltaTime, so all frame values are seconds. Example: endFrame
        // 2.4 ends on the first Update at or after 2.4 s.
        this.currentFrame += Time.deltaTime;
        if (this.currentFrame >= this.endFrame)
        {
            // The events below still run in the Update that ends the skill; any still pending
            // after that are never fired because of the check above.
            this.OnEndFrme();
        }

        // With no frame data only the end is timed.
        if (this.vfx.vfxFrames == null || this.vfx.vfxFrames.Length <= 0)
        {
            return;
        }

        // At most one event of each kind fires per Update, so entries due together go out on
        // successive Updates.
        if (this.hitFrameIndex < this.vfx.vfxFrames.Length && this.currentFrame >= this.vfx.vfxFrames[this.hitFrameIndex].hitFrame)
        {
            this.OnHitFrame(this.hitFrameIndex++, this.vfx.vfxFrames.Length);
        }
        if (this.damageFrameIndex < this.vfx.vfxFrames.Length && this.currentFrame >= this.vfx.vfxFrames[this.damageFrameIndex].damageFrame)
        {
            this.OnDamageFrame(this.damageFrameIndex++, this.vfx.vfxFrames.Length);
        }
        // The bound is castVoices.Length while the time comes from castVoiceFrames, so
        // castVoiceFrames needs at least as many entries.
        if(this.castVoiceIndex < this.vfx.castVoices.Length && this.currentFrame >= this.vfx.castVoiceFrames[this.castVoiceIndex])
        {
            this.OnCastVoiceFrame(this.castVoiceIndex++);
        }
    }

    private void OnEndFrme()
    {
        this.endFrame = Global.AniCompleteFrame;
        // The battle UI is shown again only while the mission is not cleared.
        if (!GameStage.instance.isClearMission)
        {
            GameGUI gameGUI = GUIManager.instance.uiGameGUI;
            gameGUI.ShowUIAsBattle();
            gameGUI.ShowUIMenuAsBattle();

            gameGUI.PartGUIActive(GameGUIType.MyKingdomButton, true);
        }
        StartCoroutine(OnRemoveLordPlayer());
    }

    private System.Collections.IEnumerator OnRemoveLordPlayer()
    {
        if (GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
        {         
            GameStage.instance.SetWeatherEffectOnOff(true);
        }

        // Teardown waits 0.2 s after the weather is restored.
        yield return new WaitForSeconds(0.2f);

        // When the lord gauge is still above zero here, one abusing-score point is added and
        // logged with the turn number and gauge.
        if (LordUserManager.instance.lordData.lordGauge > 0)
        {
            AbusingScoreManager.instance.AddAbusingScore(1);
            StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog(1, GameStage.instance.currentTurnNo, owner,
                AbusingScoreCauseKind.ActiveSkill, 1, LordUserManager.instance.lordData.lordGauge);
        }
        
        this.owner.effects.RemoveAllEffects(StatusEffectContainerType.All, false);
        CampShaderOnOff(offcamptype, true );
        // The owner's tile is read before the owner's game object is destroyed below.
        AIManager.instance.EnableResetGrid(this.owner.assets.tile);

        UtilFunc.Destroy(this.owner.gameObject);
        LordActiveSkillManager.instance.ClearCurrentSkill();

        LordSkillGUI lordSkill = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
        lordSkill.EndLordSkill();
        BattleManager.instance.OnCompleteLordSkillAct();

        EventGenerator.instance.LordEvent(LordEventType.FinishSkill, 0);
    }

    /// <summary>
    /// The cast prefab name doubles as the clip name and is converted for a female lord; with no
    /// vfx or no name, no clip plays and endFrame is left untouched.
    /// </summary>
    protected int SetPlayAnimation()
    {
        if (this.vfx == null)
        {
            return -1;
        }

        if (this.vfx.castPrefebName == null)
        {
            return -1;
        }

        string animationName = this.vfx.castPrefebName;
        LordData lordData = LordUserManager.instance.lordData;
        if (!lordData.isMaleLord)
        {
            animationName = lordData.ConvertMaleAnimationNameToFemale(animationName);
        }
        PlayAnimation(animationName, WrapMode.Once);

        int id = 0;
        // Only the last character is parsed: "_03" gives 3, "_12" gives 2, and a non-digit gives
        // -1.
        string idx = animationName[animationName.Length - 1].ToString();
        if( int.TryParse(idx, out id))
        {
            return id;
        }
        return -1;
    }

    /// <summary>
    /// End time is 95% of the clip length plus the extra time, so a 2.0 s clip with 0.5 s extra
    /// ends at 2.4 s; a missing clip gives 0.1 s, and no animation component or a blank name leaves
    /// endFrame unchanged.
    /// </summary>
    protected void PlayAnimation(string animationName, WrapMode warpMode)
    {
        if (this.ownerGo.animation == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(animationName))
        {
            return;
        }
        animationState = this.ownerGo.animation[animationName];

        if (animationState != null)
        {
            this.endFrame = animationState.length * 0.95f + this.extraAnimationTime;
            this.ownerGo.animation.CrossFade(animationName);
            this.ownerGo.animation.wrapMode = this.wrapMode;
            animationState.time = 0.001f;
        }
        else
        {
            this.endFrame = 0.1f;
        }
    }

    /// <summary>
    /// True restores white and false applies the non-actable tint. System0 covers the whole
    /// opponent camp, Player0 the player camp except the owner, and Opponent0 both camps with only
    /// the player-camp owner skipped; other camp types change nothing.
    /// </summary>
    void CampShaderOnOff(GameCampType camptype, bool TurnOnOff)
    {
        switch (camptype)
        {
            case GameCampType.System0:
                foreach (Character chr in GameStage.instance.opponentCamp)
                {
                    if( TurnOnOff )
                    {
                        chr.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        chr.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }                    
                }
                break;
            case GameCampType.Player0:
                foreach (Character chr in GameStage.instance.playerCamp)
                {
                    if (this.owner == chr)
                    {
                        continue;
                    }
                    if (TurnOnOff)
                    {
                        chr.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        chr.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }
                }
                break;
            case GameCampType.Opponent0:
                foreach (Character chr in GameStage.instance.playerCamp)
                {
                    if (this.owner == chr)
                    {
                        continue;
                    }
                    if (TurnOnOff)
                    {
                        chr.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        chr.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
					}
				}
                foreach (Character chr in GameStage.instance.opponentCamp)
                {
                    if (TurnOnOff)
                    {
                        chr.assets.ChangeTintColor(Color.white);
                    }
                    else
                    {
                        chr.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                    }

                }
                break;

        }
    }

    private void OnHitFrame(int currentFrameNo, int maxFrameNum)
    {
        if (LordActiveSkillManager.instance.currentSkill != null)
        {
            // The current skill gets every hit index and the frame count, even when that frame
            // entry is null; effect, sound and shake need a non-null entry.
            LordActiveSkillManager.instance.currentSkill.TakeLordSkill(currentFrameNo, maxFrameNum);
        }

        if (this.vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }

        if (GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
        {
            EffectManager.PlayEffect(this.vfx.vfxFrames[currentFrameNo].projectilePrefab, this.ownerGo);
        }
        SoundManager.PlayEffect(this.vfx.vfxFrames[currentFrameNo].projectileSound, this.ownerGo, false);
        if (this.IsCameraShake)
        {
            GameCamera.instance.ShakeCamera((int)GameCameraShakeType.Sine, float.MaxValue);
        }
    }

    private void OnDamageFrame(int currentFrameNo, int maxFrameNum)
    {
        if (this.vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }
        // Low-quality fallback effects, shown only when the graphic option is Low
        if(GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
        {
            return;
        }
        if (LordActiveSkillManager.instance.currentSkill != null)
        {
            // The effect name ends in _01 for LordActiveSkillMeteo and _02 for any other skill,
            // and it plays on each non-null target.
            string vfx = "Common_Skill_Low" + ((LordActiveSkillManager.instance.currentSkill is LordActiveSkillMeteo) ? "_01" : "_02");
            foreach (MultiTarget mTarget in LordActiveSkillManager.instance.currentSkill.multiTargets)
            {
                if (mTarget.target != null)
                {
                    EffectManager.PlayEffect(vfx, mTarget.target.gameObject);
                }
            }
        }
    }

    private void OnCastVoiceFrame(int currentFrameNo)
    {
        SoundManager.PlayEffect(this.vfx.castVoices[currentFrameNo], this.ownerGo, false);
    }
}
