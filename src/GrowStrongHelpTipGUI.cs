/*
 * Shows the grow-strong guide menu inside the lord info frame. Opening sets that frame up as a
 * menu, routes its close and home buttons here, and lays out a two-column grid of topic buttons
 * from GuideTitleManager. Clicking a button opens its detail popup. Closing destroys the buttons,
 * unhooks and closes the frame, and the back, close and home actions also reopen the main lobby.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrowStrongHelpTipGUI : WindowGUI
{
    [SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiContentsLabel;

    private List<GameObject> listItemGos;

    [SerializeField]
	private GrowStrongHelpTipElement refGrowStrongerHelpTipElement;
    [SerializeField]
	private UIScrollView listItemParentView;

	[SerializeField]
	private float xInterval = 657.1f;

	[SerializeField]
	private float yInterval = -145f;

    /// <summary>
    /// Looked up on the first open and reused afterwards.
    /// </summary>
    private LordInfoGUI lordInfoGUI;

    protected override void Awake()
    {
    }

    protected override void OnEnable()
	{
    }

	protected override void OnDisable()
	{
        // Disabling this window also asks the event system to destroy both the detail popup and
        // the GrowStrongPopupGUI window.
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GrowStrongDetailPopupGUI);
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.GrowStrongPopupGUI);
    }

    protected override void Start()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
       
        // Also runs on close; the null check in DestoryElemnts makes this second call do nothing.
        DestoryElemnts();
    }

	public override bool OpenWindow()
	{
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);

        HeroInfoMenuGUISeason2 heroInfoGui = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
        

		if (lordInfoGUI == null)
		{
			lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		}

		lordInfoGUI.OpenWindow();

		lordInfoGUI.InitAsMenu(MenuType.GrowStrongWayMenu);

		// Handlers are added as new delegates; CloseWindow removes them with new delegates of the
		// same method and target, which delegate equality treats as the same.
		lordInfoGUI.OnCloseButtonInLordInfoEvent += new LordInfoGUI.OnCloseButtonInLordInfoHandler(OnCloseEvent);

		lordInfoGUI.OnHomeButtonInLordInfoEvent += new LordInfoGUI.OnHomeButtonInLordInfoHandler(OnCloseEvent);

		CreateUIData();

        CreateElements();

        if (InputController.instance != null)
        {
            InputController.instance.PushPopup(OnCloseButtonEvent, false);
        }

        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonEvent);
        }

        DestoryElemnts();

		if (lordInfoGUI != null)
		{
			lordInfoGUI.OnCloseButtonInLordInfoEvent -= new LordInfoGUI.OnCloseButtonInLordInfoHandler(OnCloseEvent);
			lordInfoGUI.OnHomeButtonInLordInfoEvent -= new LordInfoGUI.OnHomeButtonInLordInfoHandler(OnCloseEvent);

			lordInfoGUI.CloseWindow();
		}

        bool close = base.CloseWindow();

		return close;
    }

	void OnCloseEvent()
	{
		OnCloseButtonEvent(this.gameObject);
	}

    /// <summary>
    /// The frame's close and home buttons and the back action all end here, closing this window and
    /// reopening the main lobby.
    /// </summary>
    void OnCloseButtonEvent(GameObject go)
    {
        CloseWindow();
        
        GUIManager.instance.OpenWindow(WindowType.MainLobby);
    }

	void CreateUIData()
	{
        if (uiTitleLabel != null)
        {
            uiTitleLabel.text = StringTableManager.GetString(MenuType.GrowStrongWayMenu);
        }

		if (uiContentsLabel)
		{
			uiContentsLabel.text = StringTableManager.GetGrowWayString(StronWayCotent.Menucontent);
		}
	}

    void CreateElements()
    {
        GuideTitle[] titleInfo = GuideTitleManager.instance.data;
        
        if (titleInfo == null)
        {
            return;
        }


        if (listItemGos == null)
        {
            listItemGos = new List<GameObject>();
        }

        GameObject tipElementObj = refGrowStrongerHelpTipElement.gameObject;
        // The template is made inactive, so its clones start inactive until they are placed and
        // set up.
        tipElementObj.SetActive(false);

        int index = 0;
        int maxData = titleInfo.Length;

        int columnCount = 2;

        // Rounds up: 5 titles give (5 + 1) / 2 = 3 rows. Buttons fill row by row at (x *
        // xInterval, y * yInterval), so with the defaults the fifth title sits at (0, -290) and
        // the sixth slot is skipped.
        int rowCount = (maxData + columnCount - 1) / columnCount;
        for (int y = 0; y < rowCount; y++)
        {
            for (int x = 0; x < columnCount; x++)
            {
                if (index >= maxData)
                {
                    continue;
                }
                GameObject resourceGo = Instantiate(tipElementObj) as GameObject;
                Transform go = resourceGo.transform;

                GrowStrongHelpTipElement element = resourceGo.GetComponent<GrowStrongHelpTipElement>();

                go.parent = listItemParentView.transform;
                go.localScale = Vector3.one;

                go.localPosition = new Vector3(x * xInterval, y * yInterval, 0);
                element.SetupEelement(titleInfo[index].titleId,titleInfo[index].titleIcon, titleInfo[index].titlestring);

                UIEventListener.Get(resourceGo).onClick += OnElemntButtonEvent;

                resourceGo.SetActive(true);
                listItemGos.Add(resourceGo);

                index++;
            }
        }

        listItemParentView.ResetPosition();
    }

    void DestoryElemnts()
    {
        if (listItemGos == null)
        {
            return;
        }

        for (int i = 0; i < listItemGos.Count; i++)
        {
            UIEventListener.Get(listItemGos[i]).onClick -= OnElemntButtonEvent;
            UtilFunc.Destroy(listItemGos[i]);
        }

        listItemGos.Clear();

        listItemGos = null;
    }

    /// <summary>
    /// Hands the click to the button itself, which opens the detail popup for its topic.
    /// </summary>
    private void OnElemntButtonEvent(GameObject go)
    {
        GrowStrongHelpTipElement element = go.GetComponent<GrowStrongHelpTipElement>();

        if (element != null)
        {
            element.OpenPopupWindow();
        }
    }
}
