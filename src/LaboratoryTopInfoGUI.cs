/*
 * A laboratory top bar that borrows the LordInfo window. Opening it closes the window of the
 * previous menu unless that menu was NormalShop, opens LordInfo for the given menu, hooks its
 * close and home events, and raises its panel depth to match this panel's. OnDisable closes
 * LordInfo, unhooks the events and restores the saved depth.
 */
using UnityEngine;

public class LaboratoryTopInfoGUI : ShopTopInfoGUI
{
	#region MonoBehaviour
	protected void Awake()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
		// Returns early when there is no GUIManager instance, so none of the LordInfo cleanup
		// runs.
		if (GUIManager.instance == null)
		{
			return;
		}

		var lordGui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordGui == null)
		{
			return;
		}
		lordGui.CloseWindow();
		lordGui.OnCloseButtonInLordInfoEvent -= OnClickClose;
		lordGui.OnHomeButtonInLordInfoEvent -= OnClickHome;

		var lordWidget = lordGui.GetComponent<UIPanel>();
		if (lordWidget != null)
		{
			lordWidget.depth = savePanelDepth;
		}
	}

	protected override void OnDestroy()
	{
	}
	#endregion MonoBehaviour
	
	#region Function
	public void OpenWindowInLaboratory(MenuType window)
	{
		OpenWindow();
		var lordGui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordGui.currentMenuType != window)
		{
			ProcessBeforeMenu(lordGui.currentMenuType);
		}
		lordGui.OpenWindow();
		lordGui.InitAsMenu(window);
		lordGui.OnCloseButtonInLordInfoEvent += OnClickClose;
		lordGui.OnHomeButtonInLordInfoEvent += OnClickHome;

		UIPanel lordWidget = lordGui.GetComponent<UIPanel>();
		if (lordWidget != null)
		{
			// The old depth is saved before the overwrite so OnDisable can put it back.
			savePanelDepth = lordWidget.depth;
			int normalShopDepth = this.GetComponent<UIPanel>().depth;
			lordWidget.depth = normalShopDepth;
		}
	}

	protected override void ProcessBeforeMenu(MenuType beforMenu)
	{
		if (beforMenu != MenuType.NormalShop)
		{
			// Remembered so OnClickClose can return to this window through BackBeforeWindow.
			previousOpenWindowType = GameRule.GetWindowTypeAsMenuType(beforMenu);
			GUIManager.instance.CloseWindow(previousOpenWindowType);
		}
	}
	#endregion Function
	
	#region Button
	public override void OnClickClose()
	{		
		if (GUIManager.instance.IsOpen(WindowType.NormalShop))
		{
			GUIManager.instance.CloseWindow(WindowType.NormalShop);
		}
			
		// With no earlier window recorded, closing only shuts the shop, and the laboratory stays
		// open.
		if (previousOpenWindowType == WindowType.UNKNOWN)
			return;

		GUIManager.instance.CloseWindow(WindowType.LaboratoryGUI);
		CloseWindow();
		BackBeforeWindow();
	}

	public override void OnClickHome()
	{
		GUIManager.instance.CloseWindow(WindowType.LaboratoryGUI);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
	#endregion Button
}
