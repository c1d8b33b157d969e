/*
 * Shows the online-time reward window: a row of reward items, the player's accumulated online
 * time, the countdown to the next reward and a claim button. Awake builds one list item per parent
 * slot and fills row i from reward table entry i. OnEnable marks rows already claimed, starts a
 * coroutine that refreshes the labels and item highlights every 0.2 seconds, and hooks the
 * buttons, the background and the reward event; OnDisable unhooks all of these. Claiming picks the
 * latest qualifying table entry and sends its time to the server, and the reward event that comes
 * back refreshes the completed state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnlineRewardGUI : WindowGUI
{
	/// <summary>
	/// Seconds between coroutine refreshes, so the time labels can trail the real values by up to
	/// this much.
	/// </summary>
	private const float				UpdateTime = 0.2f;
	
	[SerializeField] private UIButton		closeButton;
	[SerializeField] private UILabel		titleLabel;
	[SerializeField] private UILabel		timeTitleLabel;
	[SerializeField] private UILabel		leftTimeLabel;
	[SerializeField] private UILabel		nextRewardLabel;
	[SerializeField] private UILabel		nextRewardTimeLabel;
	[SerializeField] private UILabel		readyRewardLabel;
									 
	[SerializeField] private UILabel		explainLabel2;
	[SerializeField] private UILabel		completeLabel;
	
	/// <summary>
	/// One slot per reward row; its length decides how many items are created, and rows are filled
	/// from table index 0 upward.
	/// </summary>
	[SerializeField] private GameObject[]	listItemParent;
	[SerializeField] private UIButton		rewardButton;
	[SerializeField] private UISprite		spriteBG;
	
	private List<OnlineRewardListItem> 		itemList = new List<OnlineRewardListItem>();
	
	protected override void Awake()
	{
		titleLabel.text = StringTableManager.GetString(UIText.OnlineRewardTitle);
		timeTitleLabel.text = StringTableManager.GetString(UIText.OnlineRewardOnlineTime);
		explainLabel2.text = StringTableManager.GetString(UIText.OnlineRewardExplain2);
		completeLabel.text = StringTableManager.GetString(UIText.OnlineRewardComplete);
		nextRewardLabel.text = StringTableManager.GetString(UIText.OnlineRewardNextRewardTime);
		readyRewardLabel.text = StringTableManager.GetString(UIText.OnlineRewardCanTakeReward);

		WidgetGUIPrefabs	widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		
		// Each item is parented under its slot with the prefab's transform settings, then
		// recentred on the slot's origin.
		for (int i = 0; i < listItemParent.Length; ++i)
		{
			OnlineRewardListItem reward = Instantiate(widgetPrefab.onlineRewardListItem) as OnlineRewardListItem;
			UtilFunc.SetTransform(reward.gameObject, listItemParent[i].transform, widgetPrefab.onlineRewardListItem.transform);
			reward.gameObject.transform.localPosition = Vector3.zero;
			
			itemList.Add(reward);
		}
		
		// Runs after itemList is filled because SetReward writes into every created item; Unity
		// calls Awake before the first OnEnable, so UpdateRewardCheck and the coroutine also see
		// the full list.
		UpdateRewardStatus();
		SetReward();
	}

	protected override void OnEnable()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		
		// Only ever sets rows to checked; rows not yet claimed keep the unchecked state that
		// SetReward gave them.
		UpdateRewardCheck();
		
		StartCoroutine(OnUpdateTime());
		
		// Registers OnClickClose as this popup's action on InputController; OnDisable removes it
		// by the same delegate.
		InputController.instance.PushPopup(OnClickClose, false);
		UIEventListener.Get(closeButton.gameObject).onClick += OnClickClose;
		UIEventListener.Get(rewardButton.gameObject).onClick += OnClickReward;
		UIEventListener.Get(spriteBG.gameObject).onClick += OnClickClose;
		
		EventGenerator.instance.OnOnlineReward += OnOnlineRewardEvent;
	}

	protected override void OnDisable()
	{
		StopAllCoroutines();

		// Null checks guard teardown, when singletons or serialized widgets may already be
		// destroyed as the window is disabled.
		if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction(OnClickClose);
		}
		
		if (closeButton != null) {
			UIEventListener.Get(closeButton.gameObject).onClick -= OnClickClose;
		}
		
		if (rewardButton != null) {
			UIEventListener.Get(rewardButton.gameObject).onClick -= OnClickReward;
		}
		
		if (spriteBG != null) {
			UIEventListener.Get(spriteBG.gameObject).onClick -= OnClickClose;
		}

		EventGenerator.instance.OnOnlineReward -= OnOnlineRewardEvent;
	}
	
	#region Upadte
	
	private void SetReward()
	{
		for (int i = 0; i < itemList.Count; ++i) 
		{
			OnlineReward reward = OnlineRewardManager.GetDataAtIndex(i);
			// Looks up the reward's detail row by reward id to get its server resource type, which
			// becomes the RewardType that chooses the item's icon style.
			PostSlaveReward postSlaveInfo = PostSlaveRewardManager.GetDataWithValue(0, reward.id);
			RewardType rewardType = EnumFunctions.instance.GetRewardType((ServerResourceType)postSlaveInfo.type);
			// reward.name is passed as the string-table id for the description and reward.display
			// as the icon name; isRewarded false leaves each row unchecked until UpdateRewardCheck
			// runs.
			itemList[i].SetReward(reward.time, rewardType, reward.name, reward.display, false);
		}
	}
	
	private void UpdateRewardCheck()
	{
		LordUser user = LordUserManager.instance.lordUser;
		for (int i = 0; i < itemList.Count; ++i)
		{
			OnlineReward reward = OnlineRewardManager.GetDataAtIndex(i);
		
			if (user.IsRewardedOnlineRewardTime(reward.time)) {
				itemList[i].SetChecked(true, false);
			}
		}
	}
	
	private void UpdateRewardStatus()
	{
		// Every reward counts as received when the user's claimed list is as long as the reward
		// table.
		if (LordUserManager.instance.lordUser.onlineRewardList.Count == OnlineRewardManager.instance.data.Length)
		{
			completeLabel.gameObject.SetActive(true);
			timeTitleLabel.gameObject.SetActive(false);
			leftTimeLabel.gameObject.SetActive(false);
			nextRewardLabel.gameObject.SetActive(false);
			readyRewardLabel.gameObject.SetActive(false);
		}
		else
		{
			// The next-reward and ready labels are left for the coroutine to switch, because which
			// one shows depends on the live countdown.
			completeLabel.gameObject.SetActive(false);
			timeTitleLabel.gameObject.SetActive(true);
			leftTimeLabel.gameObject.SetActive(true);
		}
	}

	#endregion
	
	#region Coroutine
	
	private IEnumerator OnUpdateTime()
	{
		while (true)
		{
			LordUser user = LordUserManager.instance.lordUser;
			float onlineTime = user.remainOnlineTime;
			
			// Rounds the shown online time down to whole minutes once it reaches a minute: 125 s
			// gives (int)125 / 60 = 2, then 120 s. Below 60 s the seconds show unchanged.
			if(onlineTime >= 60f)
			{	
				onlineTime = (int)onlineTime / 60;
				onlineTime *= 60f;
			}
			
			leftTimeLabel.text = GameRule.instance.GetRemainingTimeString(onlineTime, true);
			
			/* 다음 온라인 보상 일때... 바로 나올시 62초부터 60초로 바뀌는 문제점 있다... 이게 안예쁘다... 그래서
			 * ... 값을 바꿨는데 이러면 보여지는 값하고 실제 값하고 틀려져버린다...
			 * 이걸 막을려면 보여지는 값도 보이는 값으로 바꿔줘야 하는대 이러면 실때 다음보상을 위한 시간보다 큰 값이 
			 * 나올수 있다... 이거은 우찌 하는게 옳을까... 우선 처리했다.. */
			// 보여질 값도 60단위로 10, 60초...
			if (user.GetLeftNextOnlineReward() > 0f)
			{
				float leftTime = user.GetLeftNextOnlineReward();
				
				// Unlike the online time, the countdown is rounded down and then a minute is
				// added, so 125 s shows as 180 s and never as less than what is left; under 60 s
				// the exact value is used.
				if (leftTime >= 60f)
				{
					leftTime = (int)leftTime / 60;
					leftTime *= 60f;
					leftTime += 60f;
				}
				
				nextRewardTimeLabel.text = GameRule.instance.GetRemainingTimeString(leftTime, true);
				nextRewardLabel.gameObject.SetActive(true);
				readyRewardLabel.gameObject.SetActive(false);
			}
			else if (!completeLabel.gameObject.activeSelf)
			{
				// Reached only when no time is left; the completeLabel check keeps the ready label
				// hidden once every reward is claimed.
				nextRewardLabel.gameObject.SetActive(false);
				readyRewardLabel.gameObject.SetActive(true);
			}
			
			for (int i = 0; i < itemList.Count; ++i)
			{
				OnlineReward reward = OnlineRewardManager.GetDataAtIndex(i);
				if (user.IsRewardedOnlineRewardTime(reward.time))
				{
					itemList[i].ShowHaveReward(false);
				}
				else
				{
					// reward.time is in minutes and remainOnlineTime in seconds, so a 10-minute
					// reward lights up from 600 s of online time until it is claimed.
					if (reward.time*60f <= user.remainOnlineTime)
						itemList[i].ShowHaveReward(true);
					else 
						itemList[i].ShowHaveReward(false);
				}
			}
			
			yield return new WaitForSeconds(UpdateTime);
		}
	}
	#endregion
	
	#region EventHandler
	
	/// <summary>
	/// Shared by the close button, the background sprite and the InputController popup action.
	/// </summary>
	private void OnClickClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.OnlineRewardGUI);
	}

	private void OnClickReward(GameObject go)
	{
		// 보상을 다 받으면... 아무것도 안함...
		if (LordUserManager.instance.lordUser.onlineRewardList.Count == OnlineRewardManager.instance.data.Length)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		
		// 아직 보상 받을 시간이 아니다
		if (LordUserManager.instance.lordUser.GetLeftNextOnlineReward() > 0f)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.OnlineRewardNotEnoughTime);
			return;
		}
		
		LordUser user = LordUserManager.instance.lordUser;
		// Table entries at or below this time are skipped, so only unclaimed rewards are
		// candidates.
		int lastReceivedRewardTime = user.GetLastOnlineRewardTime();
		OnlineReward[] onlineRewards = OnlineRewardManager.instance.data;
		int rewardTime = -1;
		// Online seconds truncated to whole minutes, e.g. 3,059 s gives 50, so a 50-minute reward
		// qualifies at exactly 50 minutes.
		byte userOnlineMinute = (byte)(user.remainOnlineTime / 60f);
		
		for (int i = 0; i < onlineRewards.Length; ++i)
		{
			// 현재 받은 리워드 보다 낮으면 그냥 패스...
			if (onlineRewards[i].time <= lastReceivedRewardTime){ continue; }
			
			// 50 <= 51, 50으로 일경우 50에 해당하는 시간일경우 보상으로 준다...ㅜ_ㅠ;
			if (onlineRewards[i].time <= userOnlineMinute)
			{
				// Overwritten on each qualifying entry, so the last one in table order wins; with
				// a table sorted by time that is the largest reward earned.
				rewardTime = onlineRewards[i].time;
			}
		}
		
		// 더 이상 보상을 받을수 없다...
		if (rewardTime <= lastReceivedRewardTime)
		{
			// Also reached when nothing qualified and rewardTime is still -1, provided the last
			// received time is not below -1.
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		if (Global.IsValidValue(rewardTime))
		{
			// The window only sends the request; marking rows and refreshing the status happen
			// when the reward event comes back.
			NetworkManager.instance.SendOnlineEventReward(rewardTime);
		}
	}
	
	public void OnOnlineRewardEvent(OnlineRewardEvent onlineRewardEvent, int rewardTime)
	{
		// Only Reward events matter here; each row's check animation is driven by its own
		// OnlineRewardListItem, which listens to the same event.
		if (onlineRewardEvent != OnlineRewardEvent.Reward) { return; }
		
		UpdateRewardStatus();
	}
	
	#endregion
}
