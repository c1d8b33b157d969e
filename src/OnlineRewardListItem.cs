/*
 * Displays one online-reward row: its minute threshold, description and reward icon, plus the
 * claimed mark and the highlight for a reward that can be taken. The parent window fills it
 * through SetReward and switches it with SetChecked and ShowHaveReward. The row also listens to
 * the online reward event itself and plays its claim animation when the event names its own reward
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineRewardListItem : MonoBehaviour
{
	[SerializeField] private GameObject 	checkedDay;
	[SerializeField] private UILabel 		dayCount;
	[SerializeField] private UILabel 		checkDayCount;
	[SerializeField] private UILabel 		rewardText;
	[SerializeField] private UISprite		rewardIcon;
	[SerializeField] private UISprite		rewardSetIcon;
	[SerializeField] public GameObject		rootOfEffect;
	[SerializeField] private UISprite		dayTable;
	[SerializeField] private GameObject		offObject;
	[SerializeField] private GameObject		flagCooCooGo;
	[SerializeField] private GameObject[]	animationObjects;
	[SerializeField] private GameObject 	haveRewardGameObject;
	
	/// <summary>
	/// Minute threshold set by SetReward and used to match incoming reward events to this row.
	/// </summary>
	private int								rewardTime;
	
	private void OnEnable()
	{ 
		// Subscribed only while enabled, so a row that is hidden when a claim happens does not
		// play its animation.
		EventGenerator.instance.OnOnlineReward += OnOnlineRewardEvent; 
	}
	
	private void OnDisable()
	{ 
		EventGenerator.instance.OnOnlineReward -= OnOnlineRewardEvent; 
	}
	
	public void SetReward(int rewardTime, RewardType rewardType, int desc, string displayname, bool isRewarded)
	{
		this.rewardTime = rewardTime;
		SetCustomReward(rewardType, displayname);
		
		// E.g. rewardTime 30 gives "30" followed by the minute text, written to both the normal
		// and the checked label.
		string countText = string.Format("{0}{1}", rewardTime, StringTableManager.GetString(UIText.CommonMinute));
		checkDayCount .text = countText;
		dayCount.text = countText;
		rewardText.text = StringTableManager.instance.GetDataId(desc);
		
		SetChecked(isRewarded, false, false);
	}
	
	/// <summary>
	/// With isPlayRewardDirection false, each tween on the animation objects is disabled and
	/// snapped to its end state, so a row already claimed shows the finished look at once; with
	/// true, the tweens are enabled and play. offObject follows isDisableReward in both branches.
	/// </summary>
	public void SetChecked(bool check, bool isDisableReward, bool isPlayRewardDirection = false)
	{
		if (check == true)
		{
		
			if (animationObjects != null)
			{
				for (int i = 0; i < animationObjects.Length; i++)
				{
					if (animationObjects[i] == null) 	{ continue; }
					
					TweenScale tweenScale = animationObjects[i].GetComponent<TweenScale>();
					if (tweenScale != null)
					{
						tweenScale.enabled = isPlayRewardDirection;
					
						if (isPlayRewardDirection == false)
						{
							tweenScale.ResetToFinish();
						}
					}
				
					TweenAlpha tweenAlpha = animationObjects[i].GetComponent<TweenAlpha>();
					if (tweenAlpha != null)
					{
						tweenAlpha.enabled = isPlayRewardDirection;
					
						if (isPlayRewardDirection == false)
						{
							tweenAlpha.ResetToFinish();
						}
					}
				
					TweenHelper tweenHelper = animationObjects[i].GetComponent<TweenHelper>();
					if (tweenHelper != null )
					{
						tweenHelper.enabled = isPlayRewardDirection;
					
						if (isPlayRewardDirection == false)
						{
							var tweenList = tweenHelper.GetTweenContainer();
							foreach (List<UITweener> tweeners1 in tweenList.Values)
							{
								for (int j = 0; j < tweeners1.Count; j++)
								{
									tweeners1[j].ResetToFinish();
								}
							}
						}
					}
				
					UISprite sprite = animationObjects[i].GetComponent<UISprite>();
					if (sprite == null) 	{ continue; }
				}
			}
			
			if (isPlayRewardDirection == true)
			{
				// Puts the flag back at its tween start before enabling the tween, so the movement
				// plays from its beginning on each claim.
				SetLastAttendanceMark(true);
			}
			
			checkedDay.SetActive(true);
			flagCooCooGo.SetActive(true);
			
			offObject.SetActive(isDisableReward);
		}
		else
		{
			checkedDay.SetActive(false);
			flagCooCooGo.SetActive(false);
			
			offObject.SetActive(isDisableReward);
		}
	}
	
	private void SetLastAttendanceMark(bool isActiveTween)
	{
		TweenPosition tweenPosition = flagCooCooGo.GetComponent<TweenPosition>();
		if( tweenPosition != null )
		{
			flagCooCooGo.transform.localPosition = tweenPosition.from;
			tweenPosition.enabled = isActiveTween;
		}
	}
	
	private void SetCustomReward(RewardType rewardType, string spriteName)
	{
		// GachaSet rewards use the separate set icon and any other type uses the single icon; the
		// unused one is hidden.
		if (rewardType != RewardType.GachaSet)
		{
			rewardSetIcon.gameObject.SetActive(false);
			rewardIcon.atlas = AtlasManager.GetAtlasAsAtalsTableAttendanceSprite(spriteName);
			rewardIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(spriteName);
			rewardIcon.gameObject.SetActive(true);
		}
		else
		{
			rewardIcon.gameObject.SetActive(false);
			rewardSetIcon.atlas = AtlasManager.GetAtlasAsAtalsTableAttendanceSprite(spriteName);
			rewardSetIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(spriteName);
			rewardSetIcon.gameObject.SetActive(true);
		}
	}

	public void ShowHaveReward(bool isShow)
	{
		// Skips SetActive when nothing changes, since the window calls this for every row on each
		// refresh.
		if (haveRewardGameObject.activeSelf == isShow) { return; }
		
		haveRewardGameObject.SetActive(isShow);
	}
	
	#region EventHandler
	
	public void OnOnlineRewardEvent(OnlineRewardEvent onlineRewardEvent, int rewardTime)
	{
		if (onlineRewardEvent != OnlineRewardEvent.Reward) { return; }
		
		// Several rows receive the same event; only the one whose threshold equals the claimed
		// time animates.
		if (this.rewardTime != rewardTime) { return; }
		
		SetChecked(true, false, true);
	}
	
	#endregion
}
