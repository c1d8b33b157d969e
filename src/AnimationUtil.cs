/*
 * Starts, finishes and inspects NGUI UITweener components on a GameObject, either on the object
 * alone or across its hierarchy, optionally narrowed to one tweenGroup. The play helpers activate
 * the owner, rewind each matching tweener and set its enabled flag to isPlay, which is what runs
 * or halts it. FindTweeners collects matching tweeners per Transform for PlayTweenWithChild,
 * FinishAllTween and GetTweenDuration, and each of those clears the returned dictionary after use.
 * Group 0 means any group in PlayTween, PlayTweenWithChildren, PlayTweenWithSetFromCurrentValue
 * and IsPlayTween, but only tweenGroup 0 in FindTweeners, its callers and
 * GetTweenAtGroupIDInThisObject.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class AnimationUtil : MonoBehaviour
{
    public static TweenDelegate.TweenCallback completeFunction;

    /// <summary>
    /// Acts only on tweeners attached to owner itself, not on its children; a null owner is
    /// ignored.
    /// </summary>
    public static void PlayTween(GameObject owner, bool isPlay, int group = 0, bool isAlive = true)
    {
        if (owner == null)
            return;

        owner.SetActive(true);

        UITweener[] tweeners = owner.GetComponents<UITweener>();
        foreach (UITweener tween in tweeners)
        {
            if (group != 0 && tween.tweenGroup != group)
                continue;

            // With isAlive false, a tweener that has a delay is not rewound and keeps its current
            // progress, though it is still enabled or disabled.
            if (isAlive || tween.delay == 0.0f)
            {
                tween.ResetToBeginning();
            }
            tween.enabled = isPlay;
        }
    }

    public static void PlayTween(UITweener tween, bool isPlay, bool isAlive = true)
    {
        if (tween == null)
            return;

        if (isAlive || tween.delay == 0.0f)
        {
            tween.ResetToBeginning();
        }
        tween.enabled = isPlay;
    }

    public static void PlayTweenWithChildren(GameObject owner, bool isPlay, int group = 0)
    {
        owner.gameObject.SetActive(true);


        // Includes owner's own tweeners; group 0 selects all of them.
        UITweener[] tweeners = owner.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweeners)
        {
            if (group != 0 && tween.tweenGroup != group)
                continue;

            tween.ResetToBeginning();
            tween.enabled = isPlay;
        }
    }

    /// <summary>
    /// Unlike PlayTweenWithChildren, the group goes through FindTweeners, so group 0 plays only
    /// tweeners whose tweenGroup is 0.
    /// </summary>
    public static void PlayTweenWithChild(GameObject owner, bool isPlay, int group = 0)
    {
        owner.gameObject.SetActive(true);

        Dictionary<Transform, List<UITweener>> tweenDic = FindTweeners(owner, group);
        foreach (Transform tf in tweenDic.Keys)
        {
            foreach (UITweener tween in tweenDic[tf])
            {
                tween.ResetToBeginning();
                tween.enabled = isPlay;
            }
        }

        foreach (Transform tf in tweenDic.Keys)
        {
            tweenDic[tf].Clear();
        }
        tweenDic.Clear();
    }

    public static void PlayTweenWithSetFromCurrentValue(GameObject owner, bool isPlay, int group = 0)
    {
        owner.SetActive(true);

        UITweener[] tweeners = owner.GetComponents<UITweener>();
        foreach (UITweener tween in tweeners)
        {
            if (group != 0 && tween.tweenGroup != group)
                continue;

            // Takes the start before the rewind, which samples the stored start, so the tween
            // starts from where the object is now.
            tween.SetStartToCurrentValue();
            tween.ResetToBeginning();
            tween.enabled = isPlay;
        }
    }

    public static void FinishAllTween(GameObject owner, int group = 0)
    {
        Dictionary<Transform, List<UITweener>> tweenDic = FindTweeners(owner, group);
        foreach (Transform tf in tweenDic.Keys)
        {
            foreach (UITweener tween in tweenDic[tf])
            {
                tween.ResetToFinish();
            }
        }

        foreach (Transform tf in tweenDic.Keys)
        {
            tweenDic[tf].Clear();
        }
        tweenDic.Clear();
    }

    // 그룹 트위닝 객체를 찾아라.
    public static Dictionary<Transform, List<UITweener>> FindTweeners(GameObject owner, int group = 0)
    {
        // Activated first because GetComponentsInChildren skips inactive objects by default; the
        // returned array also holds owner's own Transform.
        owner.SetActive(true);

        Transform[] owner_child_transforms = owner.GetComponentsInChildren<Transform>();
        Dictionary<Transform, List<UITweener>> dicTweener = new Dictionary<Transform, List<UITweener>>();
        foreach (Transform tf in owner_child_transforms)
        {
            UITweener[] tweens = tf.GetComponents<UITweener>();
            foreach (UITweener tween in tweens)
            {
                if (tween.tweenGroup == group)
                {
                    // Transforms with no matching tweener never get a key, so an empty dictionary
                    // means nothing matched.
                    if (!dicTweener.ContainsKey(tf))
                    {
                        dicTweener.Add(tf, new List<UITweener>());
                    }
                    dicTweener[tf].Add(tween);
                }
            }
        }
        return dicTweener;
    }

    public static float GetTweenDuration(GameObject owner, int group = 0)
    {
        // Ends as the largest duration plus delay among matching tweeners, the time until all
        // finish when started together; e.g. 0.3 s with a 0.2 s delay and 0.4 s with none give
        // 0.5. Stays 0 when none match.
        float returnTargetTime = 0.0f;

        owner.SetActive(true);

        Dictionary<Transform, List<UITweener>> tweenDic = FindTweeners(owner, group);

        float targetTime = 0.0f;
        foreach (Transform tf in tweenDic.Keys)
        {
            foreach (UITweener tween in tweenDic[tf])
            {
                targetTime = tween.duration + tween.delay;
                if (returnTargetTime < targetTime)
                    returnTargetTime = targetTime;
            }
        }

        foreach (Transform tf in tweenDic.Keys)
        {
            tweenDic[tf].Clear();
        }
        tweenDic.Clear();

        return returnTargetTime;
    }

    /// <summary>
    /// Looks only at go's own components and returns the first tweener whose tweenGroup equals
    /// group, or null; group 0 is matched literally.
    /// </summary>
    public static UITweener GetTweenAtGroupIDInThisObject(GameObject go, int group)
    {
        UITweener[] tweens = go.GetComponents<UITweener>();

        foreach (UITweener tween in tweens)
        {
            if (tween.tweenGroup == group)
                return tween;
        }

        return null;
    }

    public static void ForceFinishAllTween(GameObject owner)
    {
        // Disables tweeners without moving them to their end state, so objects stay where they
        // are; owner is not activated first, so tweeners on inactive descendants are not included.
        UITweener[] tweeners = owner.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweeners)
        {
            if (tween == null)
                continue;

            tween.enabled = false;
        }
    }

    public static bool IsPlayTween(GameObject owner, int group = 0)
    {
        // Activates owner as a side effect, then returns true at the first enabled matching
        // tweener in the hierarchy.
        owner.gameObject.SetActive(true);

        UITweener[] tweeners = owner.GetComponentsInChildren<UITweener>();
        foreach (UITweener tween in tweeners)
        {
            if (group != 0 && tween.tweenGroup != group)
                continue;

            if (tween.enabled)
                return true;
        }

        return false;
    }
}
