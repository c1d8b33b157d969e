/*
 * Plays a scale pulse when a character is touched. It remembers which animation clip was playing
 * and stops the Animation component. It then scales the "movement" child along ResourceManager's
 * characterTouchCurve, and finally restores the scale and resumes the clip. Awake disables the
 * component when the Character has no CharacterAsset, and it takes endTime from the curve's last
 * key.
 */
using UnityEngine;
using System.Collections;

public class TouchAnimationController : MonoBehaviour {

    CharacterAsset charAsset = null;
    float endTime = 0.0f;
    float accumTime = -1f;
    bool isActAnimation = false;
    GameObject hudGo = null;

    Vector3 orgLocalScale = Vector3.zero;
    Transform creatureBody = null;
    string resumeAniName = null;

    void Awake() {
        charAsset = (gameObject.GetComponent<Character>()).assets as CharacterAsset;
        if (charAsset == null)
        {
            enabled = false;
            return;
        }
        
        orgLocalScale = transform.localScale;
        Keyframe[] arrFrame = ResourceManager.instance.characterTouchCurve.keys;
        // The curve must have at least one key, or this index throws.
        endTime = arrFrame[arrFrame.Length - 1].time;

        hudGo = charAsset.hud.gameObject;

        creatureBody = transform.FindChild("movement");
    }

    public void StartTouchAnimation()
    {
        // Touches are ignored while a pulse is already running.
        if (isActAnimation)
            return;

        resumeAniName = null;
        foreach (AnimationState state in animation)
        {
            if (state == null)
                continue;

            if (animation.IsPlaying(state.name))
            {
                resumeAniName = state.name;
                break;
            }
        }

        accumTime = 0.0f;
        isActAnimation = true;
        animation.enabled = false;
        animation.Stop();

        StartCoroutine(IEStartCharacterAnimarion());
    }

    IEnumerator IEStartCharacterAnimarion()
    {
        // Time advances by a fixed 0.045 × timeScale each frame rather than by frame time, so with
        // an endTime of 0.45 and a timeScale of 1 the pulse lasts 10 frames.
        float fixedSizeTime = 0.045f * GameConfig.instance.timeScale;
        while (true)
        {
            accumTime += fixedSizeTime;
            float scaleRatio = ResourceManager.instance.characterTouchCurve.Evaluate(accumTime);
            if (creatureBody != null)
            {
                creatureBody.localScale = Vector3.one * scaleRatio;
            }

            if (accumTime >= endTime)
            {
                if (creatureBody != null)
                {
                    creatureBody.localScale = Vector3.one;
                }
                if (animation != null)
                {
                    if (string.IsNullOrEmpty(resumeAniName))
                    {
                        // If no clip was playing, the default clip is played.
                        animation.Play();
                    }
                    else
                    {
                        animation.Play(resumeAniName);
                    }
                    animation.enabled = true;
                }
                isActAnimation = false;
                enabled = false;
                break;
            }
            yield return null;
        }
    }
}
