/*
 * Builds the package shop list and pairs it with the lord info bar while the window is active. On
 * each enable it clears the old rows and creates one PackageListItem per package-shop entry, with
 * the first row preselected. It wires each row's expand/collapse to a table re-layout. It then
 * opens the lord info bar in shop mode and subscribes its close and home buttons. Disabling
 * removes those subscriptions and closes the bar; closing the window also closes the shop's
 * message boxes.
 */
using UnityEngine;

public class PackageShopGUI : WindowGUI
{
    #region edit member variables

    [SerializeField]
    private UITable uiPackageTable = null;
    [SerializeField]
    private GameObject uiPackageLiteItem = null;

    #endregion

    #region Override Methods

	/// <summary>
	/// Empty overrides replace the base Awake, Start and OnDestroy, so the base versions do not run
	/// for this window.
	/// </summary>
	protected override void Awake()
	{
		
	}
	
	protected override void OnEnable () 
    {
        UtilFunc.DestroyChild(uiPackageTable.gameObject);
        // Detaching removes old rows from the table's transform at once, so the later Reposition
        // lays out only the new rows.
        uiPackageTable.transform.DetachChildren();

        // Scrolls back to the start, since the list is rebuilt on every enable.
        uiPackageTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        PackagePopUpTable[] packagePopUpTables = PackagePopUpTableManager.instance.GetDatasInPackageShop();
        for(int i = 0; i < packagePopUpTables.Length; ++i)
        {
            GameObject itemObject = NGUITools.AddChild(uiPackageTable.gameObject, uiPackageLiteItem);
            PackageListItem script = itemObject.GetComponent<PackageListItem>();
            script.subPackageOnOffDelegate = ()=> {
                uiPackageTable.Reposition();
                uiPackageTable.repositionNow = true;                
            };
            // Only the first entry gets isFirst, so exactly one row starts selected and expanded.
            script.SetData(packagePopUpTables[i], i == 0);
        }

        uiPackageTable.Reposition();
        uiPackageTable.repositionNow = true;

        uiPackageTable.transform.parent.GetComponent<UIPanel>().Refresh();

        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        lordInfoGUI.OpenWindow();
        lordInfoGUI.InitAsMenu(MenuType.Shop);
        lordInfoGUI.OnCloseButtonInLordInfoEvent += OnExitButtonPressed;
        lordInfoGUI.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;
    }
	
    protected override void OnDisable()
    {
        LordInfoGUI lordInfoGUI = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        // Mirrors the subscriptions made in OnEnable, so reopening the shop does not add duplicate
        // handlers.
        lordInfoGUI.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;
        lordInfoGUI.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
        lordInfoGUI.CloseWindow();
    }

    protected override void Start()
    {
        
    }

    protected override void OnDestroy()
    {
        
    }

    public override bool OpenWindow()
    {
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // Any open purchase message boxes are closed before the shop itself.
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUIIcon);
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUICount);
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUIComplete);
        bool isClosed = base.CloseWindow();
        // A shop that was not open (the lobby's close before a banner's shop opens) keeps the popup to open.
        if (isClosed)
            PackageShopManager.instance.OnPackageShopClosed();
        return isClosed;
    }

    private void OnExitButtonPressed()
    {
        CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.IntegratedShop);
    }

    private void OnHomeButtonPressed()
    {
        // The home button closes the shop and returns to the main lobby.
        CloseWindow();
        GUIManager.instance.OpenWindow(WindowType.MainLobby);
    }

    #endregion
}
