using UnityEngine;

/// <summary>
/// A tab page of the option window, found by its tab type.
/// </summary>
public class OptionSubTabPage : WindowGUI
{
	[SerializeField]
	private OptionTabPageType uiTabPageType;

	/// <summary>Tab the page belongs to, as set on the page.</summary>
	public virtual OptionTabPageType tabPageType
	{
		get { return uiTabPageType; }
	}
}
