/*
 * Shows the guide details for one topic as a scrollable list of rows beside a detail pane.
 * CreateElements fills the list from GuideDetailManager, reusing rows kept from earlier calls,
 * selects the first row and shows its detail. Clicking a row moves the selection and refreshes the
 * pane. viewClickIndex tracks the selected row between clicks. Rows survive CloseWindow and are
 * destroyed only in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrowStrongDetailHelpTipGUI : WindowGUI {

    [SerializeField]
    private UIButton uiCloseButton;

    [SerializeField]
    private UILabel uiTitleLabel;
    [SerializeField]
    private UILabel uiContentsLabel;

    [SerializeField]
    private UISprite uiIconCharacterSprite;
    [SerializeField]
    private UISprite uiDetailImageSprite;
    [SerializeField]
    private UILabel uiDetailTextLabel;

    [SerializeField]
    private GrowStrongDetailHelpTipElement refGrowStrongerDetailHelpTipElement;
    [SerializeField]
    private UIScrollView listItemParentView;

    [SerializeField]
	private UIScrollView detailInfoParentView;

    [SerializeField]
    private float yInterval;

    /// <summary>
    /// Index of the highlighted row; each CreateElements call resets it to 0, and clicks use it to
    /// clear the old highlight.
    /// </summary>
    private int viewClickIndex;

    private List<GuideDetail> guideDetailInfo;
    private List<GrowStrongDetailHelpTipElement> listTipElement;

	protected override void Awake()
	{
        // The template row stays inactive; only its clones are shown.
        refGrowStrongerDetailHelpTipElement.gameObject.SetActive(false);
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	protected override void Start()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnCloseButtonEvent);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
        // Rows and their click handlers are torn down only here, not on close.
        DestroyElements();

		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnCloseButtonEvent);
		}
	}

	public override bool OpenWindow()
	{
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

        bool close = base.CloseWindow();

        return close;
	}

	/// <summary>
	/// Serves both as the close button handler and as the input controller's popup back action.
	/// </summary>
	void OnCloseButtonEvent(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

    public void CreateElements(int elementIndex , string titleText)
    {
        if (guideDetailInfo == null)
        {
            guideDetailInfo = new List<GuideDetail>();
        }

        if (listTipElement == null)
        {
            listTipElement = new List<GrowStrongDetailHelpTipElement>();
        }

        guideDetailInfo.Clear();
        GuideDetailManager.instance.GetDataList(elementIndex, guideDetailInfo);


        // When the topic has no detail rows, the window closes and nothing is built.
        if (guideDetailInfo.Count <= 0)
        {
            CloseWindow();
            return;
        }

        // 1. 이미 만들어진 것 중 빠진 리소스들 기반으로 새로 생성해줌.
        int addCount = guideDetailInfo.Count;
        // Only rows beyond those already made are cloned. With 5 details, the first call clones
        // rows 0 to 4; a later call with 3 details clones none.
        for (int i = listTipElement.Count; i < addCount; i++)
        {
            GrowStrongDetailHelpTipElement element = Instantiate(refGrowStrongerDetailHelpTipElement) as GrowStrongDetailHelpTipElement;
            element.transform.parent = listItemParentView.transform;
            element.transform.localScale = Vector3.one;
            // Rows stack along y in steps of yInterval, starting from 0.
            element.transform.localPosition = new Vector3(0, i * yInterval, 0);

            UIEventListener.Get(element.gameObject).onClick += OnElemntButtonEvent;

            listTipElement.Add(element);
            element.gameObject.SetActive(true);
        }

        // 2. 만들어진 것 중에 모두 정보를 갱신해줌.
        for (int i = 0; i < listTipElement.Count; i++)
        {
            // Every row is refreshed: row 0 is selected and rows past the current count are
            // hidden. With 3 details after 5, rows 3 and 4 are hidden.
            listTipElement[i].gameObject.SetActive(true);                                                         
            
            // 0번은 초기 구동 세터.
            if (i == 0)
            {
                // Row 0 exists here because the empty case returned above.
                viewClickIndex = i;
                listTipElement[i].SetupData(i,guideDetailInfo[i], true);
            }
            else if(i >= addCount)
            {
                listTipElement[i].gameObject.SetActive(false);
            }
            else
            {
                listTipElement[i].SetupData(i,guideDetailInfo[i],false);
            }
        }

        if (uiTitleLabel != null)
        {
            uiTitleLabel.text = titleText;
        }

		// The pane starts on the first detail to match the selected row 0.
		SetupDetailInformation(guideDetailInfo[0]);

        // Both scroll views return to their start, so a reused window does not open mid-list.
        listItemParentView.ResetPosition();
        detailInfoParentView.ResetPosition();
    }

    /// <summary>
    /// Fills the pane from one detail; any widget that is not assigned is skipped.
    /// </summary>
    private void SetupDetailInformation(GuideDetail guidDetail)
    {
        
        if (uiContentsLabel != null)
        {
            uiContentsLabel.text = StringTableManager.instance.GetDataId (DataFunc.ConverHexToDec(guidDetail.strapline));
        }

        if (uiIconCharacterSprite != null)
        {
            uiIconCharacterSprite.atlas = AtlasManager.GetAtlas(AtlasType.GuideImagePath, guidDetail.character1Atlas);
            uiIconCharacterSprite.spriteName = guidDetail.character1Img;
        }

        if (uiDetailImageSprite != null)
        {
            uiDetailImageSprite.atlas = AtlasManager.GetAtlas(AtlasType.GuideImagePath, guidDetail.content1Atlas);
            uiDetailImageSprite.spriteName = guidDetail.content1Img;
        }

        if (uiDetailTextLabel != null)
        {
            uiDetailTextLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(guidDetail.content1Text));
        }
    }

    private void DestroyElements()
    {
        if (guideDetailInfo != null)
        {
            guideDetailInfo.Clear();
            guideDetailInfo = null;
        }

        if (listTipElement != null)
        {
            for (int i = 0; i < listTipElement.Count; i++)
            {
                if (listTipElement[i] != null)
                {
                    UIEventListener.Get(listTipElement[i].gameObject).onClick -= OnElemntButtonEvent;
                    UtilFunc.Destroy(listTipElement[i]);
                }
            }

            listTipElement.Clear();
            listTipElement = null;
        }
    }

    private void OnElemntButtonEvent(GameObject go)
    {
        GrowStrongDetailHelpTipElement clickObject = go.GetComponent<GrowStrongDetailHelpTipElement>();

        if (clickObject == null)
        {
            return;
        }

        // Clears the highlight on the stored row, then switches the stored index to the clicked
        // row's.
        GrowStrongDetailHelpTipElement beforeSelectedElement = listTipElement[viewClickIndex].GetComponent<GrowStrongDetailHelpTipElement>();

        beforeSelectedElement.SelectedButton(false);
        clickObject.SelectedButton(true);


        GuideDetail guidDetail = clickObject.guidDetailInfo.detailInfo;
        viewClickIndex = clickObject.guidDetailInfo.currentlistIndex;

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        SetupDetailInformation(guidDetail);
    }
}
