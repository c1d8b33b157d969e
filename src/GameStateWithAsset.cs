/*
 * Adds clip playback and frame timing to a state. Each subclass names an animation type and a wrap
 * mode, Awake resolves the clip through the owner's resource template and plays it, and Update
 * adds elapsed seconds to currentFrame until it reaches endFrame, then calls OnEndFrame.
 * OnEndFrame sets endFrame to Global.AniCompleteFrame, which stops the counting, so subclasses
 * that replay a clip must reset the frame counters. Idle is swapped for CC while the owner is
 * exhausted, and lord map objects get their own clip, effect, sound and a fixed end time.
 */
using UnityEngine;
using Holoville;
using Holoville.HOTween;

public abstract class GameStateWithAsset : GameState
{
    private float _endFrame;

    /// <summary>
    /// 캐릭터의 애니메이션의 리소스 파일
    /// </summary>
    protected ResourceTemplate template
    {
        get;
        private set;
    }

    /// <summary>
    /// GameState 파생 클래스에서는 애니메이션 타입을 재정의해서 반환합니다.
    /// </summary>
    protected abstract AnimationType animationType
    {
        get;
    }

    /// <summary>
    /// A subclass returning false makes Awake only compute the end frame without playing the clip.
    /// </summary>
    protected virtual bool playAnimationAtAwake
    {
        get { return true; }
    }

    /// <summary>
    /// 애니메이션 이름
    /// Get Only
    /// </summary>
    private string animationName
    {
        get
        {
            // Built from the state's own animationType, without the Idle-to-CC substitution made
            // in Awake and Reset.
            return GetAnimationName(animationType);
        }
    }

    protected string GetAnimationName(AnimationType aniType)
    {
        if (this.template != null)
            return template.GetAnimationName(aniType);
        else
            return null;
    }

    protected AnimationType GetIdleAnimationType()
    {
        // CC replaces Idle only when the owner is exhausted and the template has a CC clip name.
        if (owner.IsExhuastion() && GetAnimationName(AnimationType.CC) != null)
        {
            return AnimationType.CC;
        }
        return AnimationType.Idle;
    }

    /// <summary>
    /// 애니메이션의 Wrap 모드
    /// </summary>
    protected abstract WrapMode wrapMode
    {
        get;
    }

    /// <summary>
    /// 케릭터의 마지막 움직임과 같은 애니메이션의 적용 여부.
    /// </summary>
    private bool useAnimationBlending
    {
        // Blending is off right after a DamageState or MoveState, so the clip switches at once
        // instead of crossfading; with no owner it is on.
        get { return this.owner && (this.owner.states.IsEqualPrevState<DamageState>() || this.owner.states.IsEqualPrevState<MoveState>())  ? false : true; }
    }

    /// <summary>
    /// 애니메이션 상태
    /// </summary>
    protected AnimationState animationState
    {
        get;
        private set;
    }

    /// <summary>
    /// 현재 애니메이션에서 재생하고 있는 시간
    /// </summary>
    protected float currentFrame
    {
        get;
        set;
    }

    /// <summary>
    /// 애니메이션을 재생할 끝 시간
    /// ( 애니메이션은 별도로 지정한 끝 시간까지 재생합니다.)
    /// </summary>
    protected float endFrame
    {
        get { return this._endFrame; }
        private set { this._endFrame = value; }
    }
    
    /// <summary>
    /// A write-only setter that lets subclasses change endFrame, whose own setter is private.
    /// </summary>
    protected float resetEndFrame
    {
        set { this.endFrame = value; } 
    }
    public float animationTime
    {
        get { return this.ownerGo.animation[this.animationName].length; }
    }

    /// <summary>
    /// Seconds added to the end frame that SetEndFrame computes from the clip.
    /// </summary>
    protected virtual float extraAnimationTime
    {
        get { return 0f; }
        set { }
    }

    private AudioClip audioClip
    {
        get { return null; }
    }

    protected virtual string audioClipName
    {
        get { return null; }
    }

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        // A missing, dropped-out or destroyed owner skips the whole Awake, including isAwoken and
        // the template lookup.
        if (!CheckNullException())
        {
            return;
        }

        base.Awake(parameters);

        this.template = owner.assets.template;

        // neck 본 회전 동기화
		if (this.template != null && this.template.Movement != null)
		{
			this.template.Movement.localPosition = Vector3.zero; 
		}

        AnimationType aniType = animationType;
        if (aniType == AnimationType.Idle)
        {
            aniType = GetIdleAnimationType();
        }
        // Lord map objects play Event1 instead of Skill0, with a defence effect and a heal sound.
        if (owner.IsLordMapObject() && aniType == AnimationType.Skill0)
        {
            aniType = AnimationType.Event1;
            EffectManager.PlayEffect("ETC_Lord_Defence_02", this.ownerGo, false, true);

            SoundManager.PlayEffect("Item_heal_01_F", this.ownerGo, false);
        }

        if (this.playAnimationAtAwake)
        {
            this.PlayAnimation(aniType, this.wrapMode);
            SoundManager.PlaySFX(this.audioClip, this.ownerGo, false);
        }
        else
        {
            // Without playback, endFrame still comes from the resolved clip, so Update ends the
            // state at the same time as if the clip had played.
            SetEndFrame(GetAnimationName(aniType));
        }        
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Reset()
    {
        base.Reset();

        // Reset repeats Awake's Idle-to-CC substitution but not the lord map object substitution,
        // and it leaves currentFrame as it is.
        AnimationType aniType = animationType;
        if (aniType == AnimationType.Idle)
        {
            aniType = GetIdleAnimationType();
        }

        this.PlayAnimation(aniType, this.wrapMode);

        SoundManager.PlaySFX(this.audioClip, this.ownerGo, false);
    }

    public override void Update()
    {
        base.Update();

        // 만약 스테이트 종료 프레임이 무한대이면 반환
        if (this.endFrame == Global.AniCompleteFrame)
        {
            return;
        }

        // 현재 프레임 시간 누적 계산
        this.currentFrame += Time.deltaTime;

        OnUpdateFrame();

        // 현재 프레임이 끝 프레임에 도달하였으면
        if (this.currentFrame >= this.endFrame)
        {
            // 프레임 종료 이벤트 호출
            OnEndFrame();
        }
    }
    #endregion
	
    protected virtual void OnUpdateFrame()
    {

    }

	protected virtual void OnEndFrame()
    {
        // Subclasses call this first, and from then on Update stops counting.
        this.endFrame = Global.AniCompleteFrame;
    }

    protected virtual void PlayAnimation(AnimationType animationType, WrapMode warpMode)
    {
        if (!CheckNullException())
        {
            return;
        }

        // 정지 애니메이션일 경우에만 BlendMode 키기
        bool isUseAnimationBlending = this.useAnimationBlending;
        if (animationType == AnimationType.CC)
        {
            // CC always plays without a crossfade.
            isUseAnimationBlending = false;
        }

        this.SetEndFrame(GetAnimationName(animationType));
        if (this.owner.IsLordMapObject())
        {
            // Lord map objects end after a fixed 1.8 seconds whatever the clip length.
            this._endFrame = 1.8f;
        }
        PlayAnimation(this.ownerGo, GetAnimationName(animationType), warpMode, isUseAnimationBlending);

        // 팻이 달려있으면 팻에게도 모션 명령
        this.CheckSoulGearPetAnimation(animationType, warpMode);
    }

    /// <summary>
    /// Sets endFrame and animationState for a clip name: 99% of the clip length plus
    /// extraAnimationTime when the clip exists, 0.1 when the name is missing from the component,
    /// and 0 with no state when there is no Animation component or the name is empty.
    /// </summary>
    protected void SetEndFrame(string setAnimationName)
    {
        // 애니메이션 상태를 가져오는 함수
        if (this.ownerGo.animation != null && !string.IsNullOrEmpty(setAnimationName))
        {
            this.animationState = this.ownerGo.animation[setAnimationName];

            if (this.animationState != null)
            {
            // 계산된 애니메이션 시간에서 약간 시간을 빨리 하여 애니메이션 시간 반환
                this.endFrame = (this.animationState.length * 0.99f) + this.extraAnimationTime;                
            }
            else
            {
                // 애니메이션이 없었다는 것을 최단 시간으로 끝내줌으로써 표현
                this.endFrame = 0.1f;
            }
        }
        else
        {
            this.endFrame = 0f;            
            this.animationState = null;
        }
    }
    
    private void CheckSoulGearPetAnimation(AnimationType animationType, WrapMode warpMode)
    {
        if (this.owner == null || this.owner.soulGearPetAnimation == null)
        {
            return;
        }

        if (this.owner.DropOut)
        {
            return;
        }
        
        this.owner.soulGearPetAnimation.PlayAnimation(animationType, warpMode, false);
    }
    
    /// <summary>
    /// Works on any game object and only filters out a missing Animation component or an empty name
    /// before DoPlayAnimation.
    /// </summary>
    public static void PlayAnimation(GameObject go, string animationName, WrapMode wrapMode, bool useAnimationBlending)
    {
        if (go.animation != null && !string.IsNullOrEmpty(animationName))
        {
            DoPlayAnimation(go, animationName, wrapMode, useAnimationBlending);
        }
    }

    public static void DoPlayAnimation(GameObject go, string animationName, WrapMode wrapMode, bool useAnimationBlending)
    {
        if (go.animation == null)
        {
            return;
        }

        AnimationState state = go.animation[animationName];

        // A name the Animation component does not hold is ignored and nothing plays.
        if (state == null)
        {
            return;
        }

        if (useAnimationBlending)
        {
            go.animation.CrossFade(animationName);
        }
        else
        {
            go.animation.Play(animationName);
        }
        go.animation.wrapMode = wrapMode;
        state.time = 0.001f;
    }

    public static bool IsPlaying(GameObject go, string animationName)
    {
        if (go.animation == null)
        {
            return false;
        }
        return go.animation.IsPlaying(animationName);
    }
    
    /// <summary>
    /// Zeroing both counters lets the next PlayAnimation set a fresh endFrame while counting
    /// restarts from 0.
    /// </summary>
    protected virtual void ResetAnimationFrame()
    {
        this.currentFrame = 0f;
        this.endFrame = 0f;
    }
}
