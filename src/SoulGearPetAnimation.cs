/*
 * Plays named clips on the legacy Animation component and times non-looping clips so it can fall
 * back to a looping one afterwards. Clip names live in an array indexed by AnimationType and are
 * filled through SetAnimationName, which grows the array when needed. PlayAnimation records the
 * clip's type, wrap mode, start time and length. Update compares the elapsed time with that
 * length. After a skill or passive cast, or when a restore was requested, it switches to a looping
 * CC clip if the owner is exhausted and not dropped out, and otherwise to Idle.
 */
using UnityEngine;

/// <summary>
/// Animation player for SoulGearPet
/// </summary>
public class SoulGearPetAnimation : MonoBehaviour
{
    [HideInInspector]
    public bool isAnimating = false;

    [SerializeField]
    [HideInInspector]
    private string[] _animationNames = new string[17];

    private float startTime = 0;

    private float completeTime = 0;

    private WrapMode curAnimationWrapMode = WrapMode.Default;

    private AnimationType curAnimationType = AnimationType.None;

    private Character _owner;
    public Character owner { get { return _owner; } }

    private bool restoreToIdle = false;

    void Update()
    {
        if(!isAnimating)
        {
            return;
        }

        if(curAnimationWrapMode == WrapMode.Loop)
        {
            return;
        }

        // Example: a 1.5 s clip started at Time.time 10 finishes on the first frame after 11.5.
        if (Time.time - startTime > completeTime)
        {
            startTime = 0;
            AnimationType finishedType = curAnimationType;
            curAnimationType = AnimationType.None;

            if (restoreToIdle || finishedType == AnimationType.Skill0 || 
                 finishedType == AnimationType.Skill1 || finishedType == AnimationType.Skill2 ||
                 finishedType == AnimationType.PassiveCast0)
            {
                restoreToIdle = false;

                //restore to cc animation
                if(owner != null && 
                   !(owner.DropOut) &&
                  owner.IsExhuastion() && 
                  GetAnimationName(AnimationType.CC) != string.Empty)
                {
                    PlayAnimation(AnimationType.CC, WrapMode.Loop, false);
                }
                else
                {
                    PlayAnimation(AnimationType.Idle, WrapMode.Loop, false);
                }
            }

            // Set after any restore call above, so a fallback loop still leaves isAnimating false.
            // Looping clips are not timed anyway.
            isAnimating = false;
        }
    }

    void OnDisable()
    {
        isAnimating = false;
    }

    public void SetOwnerCharacter(Character iOwner)
    {
        _owner = iOwner;
    }

    public void PlayAnimation(AnimationType animationType, WrapMode warpMode, bool iRestoreIdle = false)
    {
        string aniName = GetAnimationName(animationType);

        // When no clip is registered under the name, nothing plays and the previous timing state
        // is kept.
        if (animation[aniName] != null)
        {
            // CC starts at once with Play, and every other type blends in with CrossFade.
            if(animationType == AnimationType.CC)
            {
                animation.Play(aniName);
            }
            else
            {
                animation.CrossFade(aniName);
            }
            
            animation[aniName].wrapMode = warpMode;
            curAnimationWrapMode = warpMode;
            curAnimationType = animationType;

            isAnimating = true;

            startTime = Time.time;
            completeTime = animation[aniName].length;
            restoreToIdle = iRestoreIdle;
        }
    }

    public void SetAnimationName(int index, string animationName)
    {
        if (string.IsNullOrEmpty(animationName))
        {
            return;
        }

        if (index >= 0 && index < _animationNames.Length)
        {
            _animationNames[index] = animationName;
        }

        // Indices past the end grow the array, and negative indices are ignored. Example: with 17
        // slots and index 20, the array becomes 21 long, slots 17 to 19 stay null and slot 20 gets
        // the name.
        if (index >= _animationNames.Length)
        {
            ResetAnimaNames(index, animationName);
        }
    }

    public void SetAnimationName(AnimationType anitype, string animationName)
    {
        SetAnimationName((int)anitype, animationName);
    }

    private void ResetAnimaNames(int index, string animationName)
    {
        string[] names = new string[index + 1];
        names[index] = animationName;

        for (int i = 0; i < _animationNames.Length; i++)
        {
            names[i] = _animationNames[i];
        }

        _animationNames = new string[names.Length];

        for (int i = 0; i < _animationNames.Length; i++)
        {
            _animationNames[i] = names[i];
        }
    }

    public string GetAnimationName(int index)
    {
        if (index >= 0 && index < _animationNames.Length)
        {
            return _animationNames[index];
        }

        return string.Empty;
    }

    public string GetAnimationName(AnimationType anitype)
    {
        return GetAnimationName((int)anitype);
    }

    public void ClearAnimationNames()
    {
        for (int i = 0; i < _animationNames.Length; i++)
        {
            _animationNames[i] = null;
        }
    }
}
