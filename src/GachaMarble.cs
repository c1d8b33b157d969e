/*
 * Plays a configured sound once, a set delay after the object starts, unless its type is None;
 * also exposes an inspector-set icon show time for other code to read.
 */
using UnityEngine;
using System.Collections;

public class GachaMarble : MonoBehaviour
{
    #region Public Variables
    [SerializeField]
    private float boundSoundDelayTime = 0f;

    [SerializeField]
    private float _iconShowTime = 0f;
    public float iconShowTime { get { return _iconShowTime; } }

    [SerializeField]
    UISoundType boundSoundType = UISoundType.None;

    #endregion

    #region Function Part


    void Start()
    {
        if(boundSoundType != UISoundType.None)
            StartCoroutine(OnPlayBoundSound());
    }

    /// <summary>
    /// The delay counts from Start, so a zero delay plays on the next frame.
    /// </summary>
    IEnumerator OnPlayBoundSound()
    {
        yield return new WaitForSeconds(boundSoundDelayTime);
        SoundManager.PlaySFX(boundSoundType, gameObject);
    }

    #endregion
}
