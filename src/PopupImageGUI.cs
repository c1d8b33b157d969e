/*
 * Popup with up to four text labels and an exit button. Pressing exit closes the window, raises
 * OnCloseEventHandler and destroys the popup's game object, so each instance is used once.
 */
using UnityEngine;

public class PopupImageGUI : WindowGUI
{
	public delegate void CloseHandler();
	public event CloseHandler OnCloseEventHandler;

	[SerializeField]
	private GameObject exitButtonObj;

	[SerializeField]
	private UILabel uiLabel0;
	[SerializeField]
	private UILabel uiLabel1;
	[SerializeField]
	private UILabel uiLabel2;
	[SerializeField]
	private UILabel uiLabel3;

	#region System

	protected override void Awake()
	{
	}

	protected override void Start()
	{
	}

	/// <summary>
	/// Plays a sound on every enable and hooks the exit button; OnDisable removes the hook.
	/// </summary>
	protected override void OnEnable()
	{
		SoundManager.PlaySFX(UISoundType.EmoticonBling, this.gameObject);
		
		UIEventListener.Get(exitButtonObj).onClick += OnEventClosePopupWindow;
	}

	protected override void OnDisable()
	{
		UIEventListener.Get(exitButtonObj).onClick -= OnEventClosePopupWindow;
	}

	protected override void OnDestroy()
	{

	}
	#endregion System

	#region Public Functions

	public override bool OpenWindow()
	{
		bool ret = base.OpenWindow();

		return ret;
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}
	#endregion

	void OnEventClosePopupWindow(GameObject Gobj)
	{
		UIEventListener.Get(exitButtonObj).onClick -= OnEventClosePopupWindow;
		CloseWindow();

		if (OnCloseEventHandler != null)
			OnCloseEventHandler();

		UtilFunc.Destroy(this.gameObject);
	}

	/// <summary>
	/// type selects label 0 to 3. Any other value, or a label left unassigned, leaves every label
	/// unchanged.
	/// </summary>
	public void SetText(int type, string text)
	{
		switch (type)
		{
			case 0:
				if (uiLabel0 != null)
				{
					uiLabel0.text = text;
				}
				break;
			case 1:
				if (uiLabel1 != null)
				{
					uiLabel1.text = text;
				}
				break;
			case 2:
				if (uiLabel2 != null)
				{
					uiLabel2.text = text;
				}
				break;
			case 3:
				if (uiLabel3 != null)
				{
					uiLabel3.text = text;
				}
				break;
		}
	}

}
