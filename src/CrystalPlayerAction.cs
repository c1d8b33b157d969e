/*
 * Runs one crystal (lord) skill cast on a character and tears it down when the cast ends. Init
 * records the caster and looks up VFX data by skill id. It then plays the cast effect and sound,
 * starts the cast animation, tints the other characters, starts camera directing and hides the
 * battle UI. Update adds elapsed seconds to currentFrame and fires hit, damage and cast-voice
 * events as their times are passed. Once endFrame is reached, OnEndFrme restores the UI and starts
 * a coroutine. After a short delay that coroutine clears status effects, restores tints, resets
 * the grid tile, destroys the caster and tells the skill manager, GUI and BattleManager that the
 * cast is over. Without VFX data, Init skips all presentation and ends at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class CrystalPlayerAction : MonoBehaviour
{
    /// <summary>
    /// Seconds added to the animation-derived end time; taken from vfx.extraAniTime in Init and
    /// read by PlayAnimation, so Init must set it before SetPlayAnimation runs.
    /// </summary>
    private float _extraAnimationTime = 0f;
    /// <summary>
    /// Index of the next vfxFrames entry whose hit time is awaited; it only moves forward, so each
    /// entry fires at most once.
    /// </summary>
    private int hitFrameIndex = 0;
    private int damageFrameIndex = 0;
    /// <summary>
    /// Index of the next cast voice; it is checked against castVoices.Length but also used to index
    /// castVoiceFrames.
    /// </summary>
    private int castVoiceIndex = 0;

	private VfxInfo		vfx = null;

	private Character	owner = null;
	private GameObject	ownerGo = null;
    private CrystalSkill lordActiveSkillBase = null;
    /// <summary>
    /// Camera size captured at Init before any camera directing, then handed to
    /// CameraActionBySkill.
    /// </summary>
    private float currentCamerasize;

    /// <summary>
    /// Camp chosen at Init; OnRemoveLordPlayer reuses it so the same characters get their tint
    /// restored.
    /// </summary>
    private GameCampType offcamptype;

    #region properties relating to actions

    private float extraAnimationTime
    {
        get { return _extraAnimationTime; }
        set { _extraAnimationTime = value; }
    }
    private float hitFrame { get; set; }
    private float damageFrame { get; set; }
    private float damageNumberFrame { get; set; }
    protected AnimationState animationState { get; private set; }

    #endregion
    #region common properties

    /// <summary>
    /// Cast length in seconds measured against currentFrame; it stays 0 until PlayAnimation sets
    /// it, and Global.AniCompleteFrame marks the cast as finished.
    /// </summary>
    private float endFrame { get; set; }
    /// <summary>
    /// Seconds elapsed since Update started counting, not a frame count.
    /// </summary>
    private float currentFrame { get; set; }

    #endregion
    #region consts/statics

    private WrapMode wrapMode
    {
        get { return WrapMode.Once; }
    }

    #endregion

    private bool IsEndable()
    {
        return false;
    }

	/**
	 * Raises the destroy event.
	 */
	public void OnDestroy()
	{
	}
	
    /// <summary>
    /// The order matters: vfx must be looked up before SetPlayAnimation, and extraAnimationTime
    /// must be set before PlayAnimation computes endFrame.
    /// </summary>
    public void Init(Character lordplayer, int skillid, CrystalSkill lordActiveSkillBase, GameCampType camptype)
    {
        // A null caster returns before BattleManager is notified, so no start or end events are
        // raised for it.
        if (lordplayer == null)
            return;

        // 2015.08.17 리더 스킬 사용 확률
        BattleManager.instance.OnStartLordSkillAct();

        // 2015.08.17 리더 스킬 직업 특성 보너스 추가
		ScoreManager.instance.AddLordSkillBonus();

        // 2015.09.10 리더 카드 사용 및 종료시 원 스타일의 카메라 로직에서 사용하기 위해
        currentCamerasize = GameCamera.instance.orthoSize;

        var vfxId = Global.Infinite;
		owner = lordplayer;

        vfxId = skillid;

        // 리더 스킬의 경우
        this.lordActiveSkillBase = lordActiveSkillBase;
        offcamptype = camptype;

        ownerGo = owner.gameObject;

        if (owner.assets.template != null)
        {
            // A skill id with no entry leaves vfx null, which sends Init straight to OnEndFrme
            // below.
            vfx = owner.assets.template.GetVfxInfoWithSkillId(vfxId);
            if (vfx != null)
            {
                extraAnimationTime = vfx.extraAniTime;
            }
        }

        // 2. VFX 데이터가 없으면 스킬 연출은 없어도 됨. 당장 전투 시작해야 하니까
        if (vfx != null)
        {
            EffectManager.PlayEffect(vfx.castPrefebName, ownerGo, true, true, -1);
            SoundManager.PlayEffect(vfx.castSound, ownerGo, false);
        }
        else
        {
            // Ends the cast right away: OnEndFrme restores the UI and its coroutine destroys the
            // caster, and Update also does nothing while vfx is null.
            OnEndFrme();
            return;
        }

        // 2014.02.15
        var directionIndex = SetPlayAnimation();
        // 2015.05.21 스킬 시전자를 제외한 모든 아군, 적 대상자의 이펙트(지면 Shadow/HP Bar/)를 끄고 그림자(Shadow) 및 생존자(프리팹 1,2,3)에 Shader 효과를 준다.
        CampShaderOnOff(offcamptype, false);

        // 2015.09.01 카메라 연출 분리
        CameraActionBySkill cameraActionSkill = gameObject.GetComponent<CameraActionBySkill>();
        if (cameraActionSkill == null)
            cameraActionSkill = gameObject.AddComponent<CameraActionBySkill>();
        // The selected battle skill id is cast to an effect id; the direction index parsed from
        // the prefab name is -1 when that name does not end in a digit.
        cameraActionSkill.PlayActionDirecting((CrystalSkillEffectId)CrystalSkillManager.instance.selectedBattleSkillID, directionIndex, owner.assets.tile, currentCamerasize);

        // 2015.05.18 리더 스킬 사용시에는 Shadow를 Off/On
        if(GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
            GameStage.instance.SetWeatherEffectOnOff(false);

        // 2015.10.28 UI 잔재 남아 있는 것을 강제로 없애주기 위해 추가
        CrystalSkillGUI waitCrystalSkillGUI = GUIManager.instance.GetWindow(WindowType.CrystalSkillGUI) as CrystalSkillGUI;
        // Expects the CrystalSkillGUI window to exist; the as cast gives null otherwise.
        waitCrystalSkillGUI.ExcuteCrystalSkill();

        // 2015.08.28 리더 스킬 실행시, 보이는 UI 정리.
        GameGUI gameGui = GUIManager.instance.uiGameGUI as GameGUI;
        gameGui.UIAsBattle();
        gameGui.HideUIMenuAsBattle();
        // 턴 관련 정보 UI를 끈다.
        gameGui.PartGUIActive(GameGUIType.TURNINFO, false, false);
    }

    private void Update()
    {
        // Without VFX data Update does nothing; Init has already ended the cast.
        if (vfx == null)
        {
            return;
        }

        // Once OnEndFrme has stored the completion sentinel, later frames stop here, so the end
        // runs only once.
        if (endFrame == Global.AniCompleteFrame)
        {
            return;
        }

        // Example: with endFrame 1.9, about 114 frames at 60 fps (0.0167 s each) pass before the
        // end check succeeds. If endFrame was never set it is 0, so the first Update ends the
        // cast.
        currentFrame += Time.deltaTime;
        if (currentFrame >= endFrame)
        {
            // No return follows, so the hit, damage and voice checks below still run in this same
            // call.
            OnEndFrme();
        }

        // With no frame data only the end is timed.
        if (vfx.vfxFrames == null || vfx.vfxFrames.Length <= 0)
        {
            return;
        }

        // 2015.02.13 모험 던전 - 비어 있는 프레임일 경우에는 처리하지 않도록 수정
        if (hitFrameIndex < vfx.vfxFrames.Length && currentFrame >= vfx.vfxFrames[hitFrameIndex].hitFrame)
        {
            // The post-increment passes the current index and then advances. Only one hit fires
            // per Update, so several hit times passed in one frame fire on successive frames.
            OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
        }

        // 2015.02.13 모험 던전 - 비어 있는 프레임일 경우에는 처리하지 않도록 수정
        if (damageFrameIndex < vfx.vfxFrames.Length && currentFrame >= vfx.vfxFrames[damageFrameIndex].damageFrame)
        {
            OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
        }

        // Assumes castVoiceFrames has at least as many entries as castVoices.
        if (castVoiceIndex < vfx.castVoices.Length && currentFrame >= vfx.castVoiceFrames[castVoiceIndex])
        {
            OnCastVoiceFrame(castVoiceIndex++);
        }

    }
        
    private void OnEndFrme()
    {
        // Sets the sentinel that Update checks, so later frames stop before adding time again.
        endFrame = Global.AniCompleteFrame;

        // The battle UI comes back only while the mission is not cleared.
        if (GameStage.instance.isClearMission == false)
        {
            GameGUI gameGui = GUIManager.instance.uiGameGUI as GameGUI;
            gameGui.ShowUIAsBattle();
            gameGui.ShowUIMenuAsBattle();
            // 턴 관련 정보 UI를 다시 복귀 시킨다.
            gameGui.PartGUIActive(GameGUIType.TURNINFO, true, false);
        }

		// Cleanup runs in a coroutine so it can wait before the caster is removed.
		StartCoroutine(OnRemoveLordPlayer());
    }

	/**
	 * Ons the remove lord player.
	 *
	 * @return	The remove lord player.
	 */
    IEnumerator OnRemoveLordPlayer()
    {
        if (GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
            GameStage.instance.SetWeatherEffectOnOff(true);

		// Waits 0.2 seconds after weather effects are turned back on, before effects are cleared
		// and the caster is destroyed.
		yield return new WaitForSeconds(0.2f);

		// 2014.12.18 Lord 스킬 연출 이후에 생성된 상태효과(서치나 도발) 강제로 없애주기
		owner.effects.RemoveAllEffects(StatusEffectContainerType.All);

        // Passes the same camp as Init with true, so the characters tinted at the start go back to
        // white.
        CampShaderOnOff(offcamptype, true);

        AIManager.instance.EnableResetGrid(owner.assets.tile);
        // Destroys the caster's game object, which also removes this component if it sits on that
        // object.
        UtilFunc.Destroy(owner.gameObject);

        CrystalSkillManager.instance.ClearCurrentSkill();

        CrystalSkillGUI skill = GUIManager.instance.GetWindow(WindowType.CrystalSkillGUI) as CrystalSkillGUI;
        skill.EndCrystalSkill();

        // 2015.08.17 리더 스킬 사용 확률
        BattleManager.instance.OnCompleteLordSkillAct();
    }

    /// <summary>
    /// 스킬 Vfx 정보에 입력된 프리팹 이름을 가져와서 SkillAnimations 폴더에 접근 후, 파일 끝번호로 시작 방향 설정.
    /// </summary>
	/// <returns>The play animation.</returns>
    protected int SetPlayAnimation()
    {
		// Returns -1 without playing anything when there is no VFX data or no prefab name.
		if (vfx == null) return -1;
		if (vfx.castPrefebName == null) return -1;

        string vfxResource = vfx.castPrefebName;

        PlayAnimation(vfxResource, wrapMode);

		// Only the last character is parsed. For example, a name ending in "3" gives 3, while a
		// name ending in a letter fails TryParse and gives -1.
		string pattern = vfxResource[vfxResource.Length - 1].ToString();
        int directionIndex = 0;
        if (Int32.TryParse(pattern, out directionIndex))
		{
            return directionIndex;
		}

        return -1;
    }

    /// <summary>
    /// Plays the animation.
    /// </summary>
    /// <param name="animationName">Animation name.</param>
    /// <param name="warpMode">Warp mode.</param>
    protected void PlayAnimation(string animationName, WrapMode warpMode)
    {
		// With no Animation component or an empty name, endFrame is left as it was (0 for a fresh
		// component), so the cast ends on the first Update.
		if (ownerGo.animation != null && !string.IsNullOrEmpty(animationName))
        {
           animationState = ownerGo.animation[animationName];
           if (animationState != null)
           {
               // Example: a 2.0 s clip with extraAnimationTime 0.5 gives 2.0 × 0.95 + 0.5 = 2.4 s.
               endFrame = animationState.length * 0.95f + extraAnimationTime;

               ownerGo.animation.CrossFade(animationName);
               ownerGo.animation.wrapMode = wrapMode;
               animationState.time = 0.001f;
           }
           else // 2014.12.29 애니메이션이 없어도 프레임 처리는 계속 되도록 함.
           {
               // A missing clip still gives a 0.1 s cast, so frame events and the end can run.
               endFrame = 0.1f;
           }
        }
    }

    #region - 팀원 Shader 처리 -

    /// <summary>
    /// false tints characters with the non-actable color and true restores white. System0 covers
    /// only the opponent camp, Player0 covers the player camp, and Opponent0 covers both; the
    /// caster is skipped only in the player camp.
    /// </summary>
    private void CampShaderOnOff(GameCampType camptype, bool TurnOnOff)
    {
        switch (camptype)
        {
            case GameCampType.System0:
                {
                    foreach (var player in GameStage.instance.opponentCamp)
                    {
                        if (TurnOnOff)
                        {
                            player.assets.ChangeTintColor(Color.white);
                        }
                        else
                        {
                            player.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                        }
                    }
                }
                break;
            case GameCampType.Player0:
                {
                    foreach (var player in GameStage.instance.playerCamp)
                    {
                        if (owner == player)
                            continue;

                        if (TurnOnOff)
                        {
                            player.assets.ChangeTintColor(Color.white);
                        }
                        else
                        {
                            player.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                        }
                    }
                }
                break;
            case GameCampType.Opponent0:
                {
                    foreach (var player in GameStage.instance.playerCamp)
                    {
                        if (owner == player)
                            continue;

                        if (TurnOnOff)
                        {
                            player.assets.ChangeTintColor(Color.white);
                        }
                        else
                        {
                            player.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                        }
                    }

                    foreach (var player in GameStage.instance.opponentCamp)
                    {
                        if (TurnOnOff)
                        {
                            player.assets.ChangeTintColor(Color.white);
                        }
                        else
                        {
                            player.assets.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
                        }
                    }
                }
                break;
            // Any other camp type leaves every tint unchanged.
            default:
                {
                }
                break;
        }
    }

    #endregion

    #region - 스킬 Frame 처리 로직 -

    /// <summary>
    /// The current skill is told the frame index and total count before the null check below, so it
    /// is notified even for an empty frame entry.
    /// </summary>
    private void OnHitFrame(int currentFrameNo, int maxFrameNum)
    {
        if (CrystalSkillManager.instance.currentSkill != null)
        {

            CrystalSkillManager.instance.currentSkill.TakeCrystalSkill(
                currentFrameNo, maxFrameNum);
        }

        // A null entry skips only the projectile effect and sound.
        if (vfx.vfxFrames[currentFrameNo] == null)
            return;

        EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectilePrefab, ownerGo, true, true, -1);
        
        SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo, false);
    }

    private void OnDamageFrame(int currentFrameNo, int maxFrameNum)
    {
        if (vfx.vfxFrames[currentFrameNo] == null)
        {
            return;
        }
    }

    /// <summary>
    /// Plays the voice clip whose index Update has just advanced past.
    /// </summary>
    private void OnCastVoiceFrame(int currentFrameNo)
    {
        SoundManager.PlayEffect(vfx.castVoices[currentFrameNo], ownerGo, false);
    }
    #endregion
}
