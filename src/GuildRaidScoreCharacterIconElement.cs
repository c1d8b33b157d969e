/*
 * Shows one guild member's creature icon on the raid score gauge and hides it once the player's
 * score passes the member's score. SetMember loads the sprite and name and stores the score that
 * the score GUI compares against. PassByScore marks the icon as passed, then either plays a
 * position tween before deactivating or deactivates at once. Clicking the icon shows the member
 * name for one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildRaidScoreCharacterIconElement : MonoBehaviour
{
    // Properties
    [SerializeField] private UISprite uiCreatureIcon;
    [SerializeField] private UILabel uiMemberName;
    /// <summary>
    /// Compared with the current score in GuildRaidScoreGUI.GetWillPassMember; the icon is picked
    /// only while this is strictly lower.
    /// </summary>
    [HideInInspector] public int memberScore;

    // field
    public bool isAlreadyPass;

    // MonoBehaviour Func
    void Awake()
    {
        // The name stays hidden by default and is shown only during the timed window in
        // OnTimeToDisable.
        uiMemberName.gameObject.SetActive(false);
    }

	void OnEnable()
	{
        // Added on every enable and removed in OnDisable, so repeated enable cycles do not stack
        // click handlers.
        UIEventListener.Get(uiCreatureIcon.gameObject).onClick += OnClickIconButtonPressed;
	}

	void OnDisable()
	{
        if (uiCreatureIcon != null) UIEventListener.Get(uiCreatureIcon.gameObject).onClick -= OnClickIconButtonPressed;

        StopCoroutine(OnTimeToDisable());
        StopCoroutine(PlayAndHide(0f, 0));
	}

	void Start()
    {
    }

	void OnDestroy()
	{
    }

    // Set Func
    public void SetMember(string creatureIcon, string memberName, int score)
    {
        // The atlas is assigned first so that the sprite name on the next line is looked up in it.
        uiCreatureIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creatureIcon);
        uiCreatureIcon.spriteName = creatureIcon;
        uiMemberName.text = memberName;

        this.memberScore = score;
    }

    public void PassByScore(bool isPlayDirect, int tweenNum)
    {
        isAlreadyPass = true;

        if (isPlayDirect)
        {
            float time = AnimationUtil.GetTweenDuration(this.gameObject, tweenNum);
            StartCoroutine(PlayAndHide(time, tweenNum));
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    // private Func
    IEnumerator PlayAndHide(float time, int tweenNum)
    {
        TweenPosition tween = AnimationUtil.GetTweenAtGroupIDInThisObject(this.gameObject, tweenNum) as TweenPosition;
        if (tween != null)
        {
            // The tween's from and to share the current x, so the icon stays at its place on the
            // gauge while the other axes animate.
            tween.from.x = this.transform.localPosition.x;
            tween.to.x = this.transform.localPosition.x;
        }

        AnimationUtil.PlayTweenWithChild(this.gameObject, true, tweenNum);

        // The wait uses the duration PassByScore read for the same tween group, so the object is
        // deactivated only after the tween has had time to finish.
        yield return new WaitForSeconds(time);

        this.gameObject.SetActive(false);
    }


    void OnClickIconButtonPressed(GameObject go)
    {
        StartCoroutine(OnTimeToDisable());
    }

    IEnumerator OnTimeToDisable()
    {
        uiMemberName.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        uiMemberName.gameObject.SetActive(false);
    }
}
