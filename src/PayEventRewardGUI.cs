using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows what a purchase earned from a payment event: the first-payment reward, or the rewards of
/// the cumulative-payment conditions just reached. A reward row names a post reward id whose rows
/// are the items shown.
/// </summary>
public class PayEventRewardGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private RewardIcon[] uiRewardIcons;
	[SerializeField]
	private GameObject uiCloseButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton).onClick += OnCloseButton;
	}

	/// <summary>
	/// The first tier of the event.
	/// </summary>
	public void SetFirstReward(int eventNo)
	{
		PaymentBonusReward reward = PaymentBonusRewardManager.instance.GetPaymentBonusRewardByEventID(eventNo);
		ShowRewards(reward == null ? new PaymentBonusReward[0] : new PaymentBonusReward[] { reward });
	}

	/// <summary>
	/// The tiers whose condition counts the purchase reached.
	/// </summary>
	public void SetAccumReward(int eventNo, int[] conditions)
	{
		List<PaymentBonusReward> rewards = new List<PaymentBonusReward>();
		for (int i = 0; i < conditions.Length; ++i)
		{
			PaymentBonusReward reward = PaymentBonusRewardManager.instance.GetPaymentBonusRewardByConditionCount(eventNo, conditions[i]);
			if (reward != null)
				rewards.Add(reward);
		}
		ShowRewards(rewards.ToArray());
	}

	private void ShowRewards(PaymentBonusReward[] rewards)
	{
		List<PostSlaveReward> items = new List<PostSlaveReward>();
		uiTitleLabel.text = string.Empty;
		for (int i = 0; i < rewards.Length; ++i)
		{
			uiTitleLabel.text = rewards[i].rewardTitle;
			items.AddRange(PostSlaveRewardManager.instance.GetRewardList(rewards[i].rewardId));
		}
		for (int i = 0; i < uiRewardIcons.Length; ++i)
		{
			bool isShow = i < items.Count;
			uiRewardIcons[i].gameObject.SetActive(isShow);
			if (isShow)
				uiRewardIcons[i].UpdateDisplayAtReward(items[i], true, true);
		}
	}

	private void OnCloseButton(GameObject go)
	{
		CloseWindow();
	}
}
