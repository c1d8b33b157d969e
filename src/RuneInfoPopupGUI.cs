/*
 * Shows one rune in a popup, from either of two sources. A table entry gives a dictionary view
 * through UpdateDisplay(RuneTable). An owned inventory rune gives the full view through
 * UpdateDisplay(InventoryRuneData). Each path creates the icon on first use, fills the icon, name,
 * stats and quality marker, shows the background and close buttons, and calls OpenWindow.
 * OpenWindow may add a scale tween and pushes the back-input handler. The back buttons, the touch
 * background and back input all go to OnCloseButtonPressed, which in gacha mode plays the close
 * tween before CloseWindow removes the back-input handler.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;




/// <summary>
/// GUI 상에 유일하게 하나의 룬만 표현해 내는 스크립트.
/// </summary>
public class RuneInfoPopupGUI : WindowGUI
{
	/// <summary>
	/// Used as an index into popupParent and uiRuneIcon; Normal is index 0.
	/// </summary>
	enum PopupType
	{
		Normal,
		Count
	}

	[SerializeField] private GameObject[] popupParent;
	[SerializeField] private GameObject[] uiRuneIconParent;
	[SerializeField] private UILabel[] uiRuneName;
	[SerializeField] private UILabel[] uiRuneDesc;
	[SerializeField] private StatWithUpDownInComposeGUI[] uiRuneStats;
	[SerializeField] private UIButton[] uiBackButton;
	[SerializeField] private GameObject[] uiRuneEqualityColor;

	[SerializeField] private GameObject uiBackground;
	[SerializeField] private UISprite uiTouchBackground;

	/// <summary>
	/// Holds one icon slot. CreateRuneIcon fills it the first time it runs, later displays reuse
	/// it, and OnDestroy destroys it.
	/// </summary>
	private PortraitIconAsRune[] uiRuneIcon = new PortraitIconAsRune[1];
	private List<PortraitIconAsRune> uiRuneSetIcons = new List<PortraitIconAsRune>();
	private int showTooltipCount = -1;

	private InventoryRuneData invenRuneData;
	private RuneTable tableData;



	/// <summary>
	/// Cleared in OnDisable, so a value set by a caller lasts for a single showing.
	/// </summary>
	private bool _isDivertDirection = false;
	public bool isDivertDirection
	{
		get { return _isDivertDirection; }
		set { _isDivertDirection = value; }
	}


	private bool isShowGacha = false;
	private bool isEnableOpenTween = false;
	private PopupScaleTween popupTween = null;

	/// <summary>
	/// Captured in Awake and restored in OnDisable, so a position changed while open does not carry
	/// over to the next showing.
	/// </summary>
	private Vector3 originalPosition;

	#region Method - Override

	protected override void Awake()
	{
		base.Awake();

		for (int i = 0; i < uiBackButton.Length; i++)
		{
			UIEventListener.Get(uiBackButton[i].gameObject).onClick += OnCloseButtonPressed;
		}

		if(uiTouchBackground != null)
		{
			UIEventListener.Get(uiTouchBackground.gameObject).onClick +=OnCloseButtonPressed;
		}

		// Read before any display call can move the popup, so this is the layout position.
		originalPosition = transform.localPosition;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		_isDivertDirection = false;
		transform.localPosition = originalPosition;
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void OnDestroy()
	{
		for (int i = 0; i < uiBackButton.Length; i++)
		{
			if (null != uiBackButton[i])
			{
				UIEventListener.Get(uiBackButton[i].gameObject).onClick -= OnCloseButtonPressed;
			}
		}

		if(uiTouchBackground != null)
		{
			UIEventListener.Get(uiTouchBackground.gameObject).onClick -=OnCloseButtonPressed;
		}

		for (int i = 0; i < uiRuneIcon.Length; i++)
		{
			if (null != uiRuneIcon[i])
			{
				UtilFunc.Destroy(uiRuneIcon[i].gameObject);
			}
		}
	}

	public override bool OpenWindow()
	{
		// The tween is used only for gacha or when a caller asks for it. The component is added
		// once and kept. An already open popup that is updated again plays the re-open animation
		// instead of the open one.
		if(isShowGacha || isEnableOpenTween)
		{
			if(popupTween == null)
			{
				popupTween = gameObject.AddComponent<PopupScaleTween>();
			}

			if(isOpened == false)
			{
				popupTween.PlayOpen();
			}
			else
			{
				popupTween.PlayReOpen();
			}
		}

		// Removed again in CloseWindow through UnregisterBackButton.
		InputController.instance.PushPopup(OnCloseButtonPressed);
		return base.OpenWindow();
	}
	public override bool CloseWindow()
	{
		UnregisterBackButton();
		return base.CloseWindow();
	}
	#endregion Method - Override

	#region Method - Public

	/// <summary>
	/// 수정 및 갱신된 정보를 화면에 표시해 줘야 함.
	/// </summary>
	public void UpdateDisplay(RuneTable tableData, bool isEnableOpenTween = false)
	{
		// The dictionary view has no inventory rune, so the gacha close path is switched off and
		// invenRuneData is cleared before the table data is shown.
		this.isShowGacha = false;
		this.isEnableOpenTween = isEnableOpenTween;

		invenRuneData = null;
		this.tableData = tableData;

		CreateRuneIcon();
		UpdateRuneDictionaryInfo();

		RuneType runeType = (RuneType)tableData.runeType;
		// Only the Normal rune type activates a layout; any other type leaves popupParent as it
		// was.
		switch (runeType)
		{
			case RuneType.Normal:
				popupParent[(int)PopupType.Normal].SetActive(true);
				break;
		}

		HideBackground(false);
		HideCloseButton(false);

		OpenWindow();
	}

	/// <summary>
	/// 수정 및 갱신된 정보를 화면에 표시해 줘야 함.
	/// </summary>
	public void UpdateDisplay(InventoryRuneData item, bool isGacha = false, bool isEnableOpenTween = false)
	{
		this.isShowGacha = isGacha;
		this.isEnableOpenTween = isEnableOpenTween;

		invenRuneData = item;
		// A null item returns before anything is shown and before OpenWindow, but the gacha and
		// tween flags above are already overwritten.
		if (null == invenRuneData) { return; }

		tableData = RuneTableManager.GetData(invenRuneData.dataId);

		CreateRuneIcon();
		UpdateRuneInfo();

		HideBackground(false);
		HideCloseButton(false);

		OpenWindow();
	}
	#endregion Method - Public

	#region Method - Private

	private void CreateRuneIcon()
	{
		// The icon is built only on the first display; after that it is only refreshed.
		if (null != uiRuneIcon[(int)PopupType.Normal])
		{
			return;
		}

		WidgetGUIPrefabs wdPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsRune prefab = wdPrefabs.RuneIconPrefab;
		for (int i = 0; i < uiRuneIcon.Length; i++)
		{
			uiRuneIcon[i] = Instantiate(prefab) as PortraitIconAsRune;
			// Each icon is parented under its matching anchor and then moved to the anchor's
			// origin.
			UtilFunc.SetTransform(uiRuneIcon[i].gameObject, uiRuneIconParent[i].transform, wdPrefabs.RuneIconPrefab.transform);
			uiRuneIcon[i].transform.localPosition = Vector3.zero;
			uiRuneIcon[i].gameObject.SetActive(true);
		}
	}


	private void UpdateRuneDictionaryInfo()
	{
		// 룬 아이콘 보여주기.
		for (int i = 0; i < uiRuneIcon.Length; i++)
		{
			uiRuneIcon[i].UpdateDisplay(tableData);
			uiRuneIcon[i].VisibleEnchant(false);
		}

		// 룬 이름과 강화 수치 보여주기.
		for (int i = 0; i < uiRuneName.Length; i++)
		{
			uiRuneName[i].text = RuneStringManager.RuneNameWithGradeState(tableData);
		}

		UpdateRuneStatUnKnown();

		// Exactly the marker at index runeQuality is shown; for example quality 2 activates
		// element 2 and hides the rest. A quality outside the array's range hides them all.
		for (int i = 0; i < uiRuneEqualityColor.Length; i++)
		{
			if (i == tableData.runeQuality)
			{
				uiRuneEqualityColor[i].SetActive(true);
			}
			else
			{
				uiRuneEqualityColor[i].SetActive(false);
			}
		}
	}
	
	private void UpdateRuneInfo()
	{
		// 룬 아이콘 보여주기.
		for (int i = 0; i < uiRuneIcon.Length; i++)
		{
			uiRuneIcon[i].UpdateDisplay(invenRuneData);
			uiRuneIcon[i].VisibleEnchant(false);
		}

		// 룬 이름과 강화 수치 보여주기.
		for (int i = 0; i < uiRuneName.Length; i++)
		{
			uiRuneName[i].text = RuneStringManager.RuneNameWithGradeState(invenRuneData);
		}

		UpdateRuneStat();

		for(int i = 0; i < uiRuneEqualityColor.Length; i ++)
		{
			if(i == invenRuneData.data.runeQuality)
			{
				uiRuneEqualityColor[i].SetActive(true);
			}
			else
			{
				uiRuneEqualityColor[i].SetActive(false);
			}
		}
		
	}
	
	void InitStatString()
	{
		// Hides every stat row and clears every description, so rows from a rune shown earlier do
		// not stay visible when the new rune has fewer.
		for (int i = 0; i < uiRuneStats.Length; ++i)
		{
			uiRuneStats[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < uiRuneDesc.Length; ++i)
		{
			uiRuneDesc[i].text = string.Empty;
		}
	}

	void UpdateRuneStat()
	{
		InitStatString();

		// With no inventory rune the rows stay hidden after InitStatString.
		if (null == invenRuneData) { return; }

		//입력받은 인벤토리데이터로 화면에 보여줄 룬 스텟을 설정하는 함수
		RuneDetailPopup.UpdateRuneSetEach(invenRuneData, null, uiRuneStats);
	}


	void UpdateRuneStatUnKnown()
	{
		InitStatString();
		if (null == tableData) { return; }

		//테이블데이터로 화면에 보여줄 룬 스텟을 설정하는 함수
		RuneDetailPopup.UpdateUnKnownRuneSetEachU(tableData, uiRuneStats);
	}



	/// <summary>
	/// UpdateDisplay sets both the background and the close buttons back to visible, so a caller
	/// must hide them after calling it.
	/// </summary>
	public void HideBackground(bool isHide)
	{
		uiBackground.SetActive(!isHide);
	}

	public void HideCloseButton(bool isHide)
	{
		for (int i = 0; i < uiBackButton.Length; ++i)
		{
			uiBackButton[i].gameObject.SetActive(!isHide);
		}
	}

	public void UnregisterBackButton()
	{
		if (null != InputController.instance) { InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed); }
	}
	#endregion Method - Private

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// The gacha path needs popupTween, which OpenWindow creates whenever isShowGacha was true
		// at open time.
		if (isShowGacha)
		{
			StartCoroutine(IECloseWindow());
		}
		else
		{
			CloseWindow();
		}
	}

	private IEnumerator IECloseWindow()
	{
		popupTween.PlayClose();
		// Waits for the close animation's full duration so the popup is not disabled partway
		// through it.
		yield return new WaitForSeconds(popupTween.closeTweenDuration);

		CloseWindow();
	}


}
