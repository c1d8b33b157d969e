/*
 * A popup that shows the reward for one sub scenario. OpenPopup writes the title and reward icon,
 * then opens the window, plays the reward sound and runs the icon effect. If the data has no
 * reward, it returns before opening. OpenWindow and CloseWindow add and remove OnClosePopup as an
 * InputController popup action. Closing raises OnCloseEvent, closes the window and hides the guide
 * quest sub-clear UI.
 */
using UnityEngine;
using System;

// 서브시나리오 보상 확인 팝업 UI
public class SubSceneRewardPopupGUI : WindowGUI
{
	// 서브 시나리오 보상 확인 팝업이 닫힘.
	public delegate void OnCloseHandler();
	public event OnCloseHandler OnCloseEvent;

	[SerializeField] private UILabel uiSubTitle;
	[SerializeField] private RewardIcon uiRewardIcon;
	[SerializeField] private UILabel uiRewardValue;
	[SerializeField] private GameObject uiRewardBackground;
	[SerializeField] private UIButton uiCloseButton;
	[SerializeField] private UILabel title;
	[SerializeField] private UISprite uiBackground;

	#region MonoBehaviour functions

	protected override void Awake()
	{
		title.text = StringTableManager.GetString(UIText.CommonStoryReward);
		uiCloseButton.titleText = StringTableManager.GetString(UIText.OK);
	}

	protected override void OnEnable()
	{
		// Both the OK button and the background close the popup.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePopup;

		if(uiBackground != null)
		{
			UIEventListener.Get(uiBackground.gameObject).onClick += OnClosePopup;
		}
	}

	protected override void OnDisable()
	{
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePopup;
		}

		if(uiBackground != null)
		{
			UIEventListener.Get(uiBackground.gameObject).onClick -= OnClosePopup;
		}
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
	}

	#endregion

	public override bool OpenWindow()
	{
		// The popup action is pushed before the base window opens, and CloseWindow removes it
		// again.
		InputController.instance.PushPopup(OnClosePopup);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnClosePopup);

		return base.CloseWindow();
	}
	// 서브 시나리오 보상 확인 정보 업데이트
	public void OpenPopup(SubSceneData data)
	{
		// 서브 시나리오 타이틀
		uiSubTitle.text = string.Format("{0:D3}-{1}", data.subsceneId, data.subsceneDesc);


		// 서브 시나리오 보상
		RewardType rewardType;
		// The title line above formats the id with at least three digits, so subsceneId 12 with
		// "desc" reads "012-desc".
		int keyData = 0;
		SubSceneDataManager.GetReward(data, out rewardType, out keyData);

		// With a keyData of -1 or no reward type, the popup returns without opening, leaving only
		// the title changed.
		if(keyData == -1 || rewardType == RewardType.None)
		{
			return;
		}

		// 보상 아이템 이미지 업데이트
		switch(rewardType)
		{
			case RewardType.Creature:
				uiRewardIcon.ShowIconAsCreatue(keyData, true, -1L, true);
				break;
			case RewardType.Equipment:
				uiRewardIcon.ShowIconAsEquipment(keyData, true, -1, true, true);
				break;
			case RewardType.Monster:
				uiRewardIcon.ShowIconAsMonster(keyData, true, -1L, -1, true);
				break;
			default:
				uiRewardIcon.ShowIconAsCost(rewardType, keyData, false, true, true);
				break;
		}
		// Equipment hides the amount; other types show keyData as text.
		if(rewardType == RewardType.Equipment)
		{
			uiRewardBackground.SetActive(false);
			uiRewardValue.text = string.Empty;
		}
		else
		{
			uiRewardBackground.SetActive(true);
			uiRewardValue.text = string.Format("{0}", keyData);
		}

		OpenWindow();

		SoundManager.PlaySFX(UISoundType.Reward, gameObject);

		// 일반 아이템 보상팝업에서 이펙트 일단 함.
		uiRewardIcon.gameObject.SetActive(true);
		// The icon is activated before the effect is started on it.
		uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig);
	}

	// 다이얼로그를 닫습니다.
	public void OnClosePopup(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// 서브 시나리오 보상 확인이 끝났을 때 실행될 Delegate.
		if (OnCloseEvent != null)
		{
			// The close event is raised before the window closes.
			OnCloseEvent();
		}

		CloseWindow();

		// 서브시나이로 클리어 UI가 제거됨.
		EventGenerator.instance.ShowGuideQuestSubClearUI(GuideQuestSubClearType.CheckTheStory, false);
	}

	// 버튼의 TutorialEventButton 자식을 만들고 등록합니다.
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject targetGO = null;

		// Only the SubStoryConfirmMessageBox phase maps to a target; any other phase leaves it
		// null, so nothing is registered.
		switch(uiType)
		{
			// 스토리보상 획득 팝업에서 확인
			case TutorialUIBtnPhase.SubStoryConfirmMessageBox:

				targetGO = uiCloseButton.gameObject;
				break;
		}

		// Registration only happens for a target that is active itself.
		if(targetGO != null && targetGO.activeSelf == true)
		{
			evnetbtn.SetEventGameObject(targetGO, targetGO.transform.parent, 9975, true, true);
		}
	}
}
