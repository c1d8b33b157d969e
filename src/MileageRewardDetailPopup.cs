using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop mileage's rewards (MileageRewardManager's tiers, cheapest first): each tier a row with
/// its reward (value01) and the mileage it costs, which takes it when the mileage reaches that cost. The rows
/// follow the mileage after each reward taken; the close button closes the popup and sends its Destory
/// event, so the next Create makes the only copy.
/// </summary>
public class MileageRewardDetailPopup : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;
	[SerializeField]
	private UILabel uiMileageLabel;
	[SerializeField]
	private GameObject uiRewardListRoot;
	[SerializeField]
	private UILabel uiRewardItem;		// the row copied for each tier: reward and cost

	private readonly Dictionary<GameObject, MileageReward> rewardRows = new Dictionary<GameObject, MileageReward>();

	protected override void Awake()
	{
		uiRewardItem.gameObject.SetActive(false);
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnShopEvent += OnShopEvent;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnShopEvent -= OnShopEvent;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();
		UpdateRewardList();
		return isOpened;
	}

	private void OnShopEvent(ShopEvent shopEvent, int shopID, int itemID)
	{
		UpdateRewardList();
	}

	private void UpdateRewardList()
	{
		foreach (GameObject row in rewardRows.Keys)
			Destroy(row);
		rewardRows.Clear();

		int mileage = MileageRewardManager.instance.currentMileage;
		uiMileageLabel.text = mileage.ToString();
		for (int grade = 0; MileageRewardManager.instance.GetMileageReward(grade) != null; ++grade)
		{
			MileageReward reward = MileageRewardManager.instance.GetMileageReward(grade);
			GameObject row = NGUITools.AddChild(uiRewardListRoot, uiRewardItem.gameObject);
			row.SetActive(true);
			row.GetComponent<UILabel>().text = string.Format("{0} {1}", reward.value01, reward.neededPoint);
			UIEventListener.Get(row).onClick += OnRewardRowPressed;
			rewardRows.Add(row, reward);
		}
	}

	/// <summary>
	/// Takes the tier's reward once the mileage reaches its cost.
	/// </summary>
	private void OnRewardRowPressed(GameObject go)
	{
		MileageReward reward = rewardRows[go];
		if (MileageRewardManager.instance.currentMileage < reward.neededPoint)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendGetMileageReward(reward.rewardId);
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.MileageRewardDetailPopup);
	}
}
