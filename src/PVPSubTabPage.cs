using UnityEngine;

/// <summary>
/// A tab page of the PVP window: the window finds its pages by tab type, sets them up and tears
/// them down with itself, and refreshes them when PVP data arrive.
/// </summary>
public class PVPSubTabPage : WindowGUI
{
	[SerializeField]
	private PVPTabPageType uiTabPageType;

	/// <summary>Tab the page belongs to, as set on the page.</summary>
	public virtual PVPTabPageType tabPageType
	{
		get { return uiTabPageType; }
	}

	protected override void Awake()
	{
		LocalizeDisplayText();
	}

	/// <summary>Puts the page's fixed texts in the current language.</summary>
	protected virtual void LocalizeDisplayText()
	{
	}

	public virtual void InitUI()
	{
		RefreshUI();
	}

	public virtual void DisposeUI()
	{
	}

	public virtual void RefreshUI()
	{
	}
}
