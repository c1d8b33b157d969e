using UnityEngine;

/// <summary>
/// Top bar of the lobby menus: shows the lord's name and goods, remembers which menu put it up,
/// and hands its close and home buttons to that menu through the two events.
/// </summary>
public class LordInfoGUI : WindowGUI
{
	public delegate void OnCloseButtonInLordInfoHandler();

	public delegate void OnHomeButtonInLordInfoHandler();

	public event OnCloseButtonInLordInfoHandler OnCloseButtonInLordInfoEvent;

	public event OnHomeButtonInLordInfoHandler OnHomeButtonInLordInfoEvent;

	[SerializeField]
	private UILabel uiNickNameLabel;

	[SerializeField]
	private UILabel uiGoldLabel;

	[SerializeField]
	private UILabel uiCashLabel;

	[SerializeField]
	private UILabel uiStaminaLabel;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UIButton uiHomeButton;

	[HideInInspector]
	public MenuType currentMenuType;

	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButtonPressed;
		EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
	}

	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
	}

	/// <summary>
	/// Puts the bar up for a menu and shows the lord's current values.
	/// </summary>
	public void InitAsMenu(MenuType menuType)
	{
		currentMenuType = menuType;
		UpdateLordValues();
	}

	/// <summary>
	/// The lord's goods or stamina changed: the bar follows.
	/// </summary>
	private void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter)
	{
		UpdateLordValues();
	}

	private void UpdateLordValues()
	{
		LordUser lord = LordUserManager.instance.lordUser;
		uiNickNameLabel.text = lord.nickName;
		uiGoldLabel.text = lord.gold.ToString();
		uiCashLabel.text = lord.cash.ToString();
		uiStaminaLabel.text = string.Format("{0}/{1}", lord.stamina, lord.maxStamina);
	}

	/// <summary>
	/// The close button, and the device back key through the input controller.
	/// </summary>
	public void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnCloseButtonInLordInfoEvent != null)
			OnCloseButtonInLordInfoEvent();
	}

	private void OnHomeButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnHomeButtonInLordInfoEvent != null)
			OnHomeButtonInLordInfoEvent();
	}

	/// <summary>
	/// The close button leaves a region or the world map and the laboratory in the tutorial.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		switch (uiType)
		{
			case TutorialUIBtnPhase.RegionExit:
			case TutorialUIBtnPhase.WorldMapBackButton:
			case TutorialUIBtnPhase.LaboratoryExitButton:
				if (uiCloseButton.gameObject.activeSelf)
					eventBtn.SetEventGameObject(uiCloseButton.gameObject, uiCloseButton.transform.parent, -1, true, true);
				break;
		}
	}
}
