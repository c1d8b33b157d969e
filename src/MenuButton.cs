/*
 * Extends SpriteOnOff with badge overlays for a menu button: a group of "new" images with a label,
 * a group of event images with a label, and a set of extra objects that can be switched by index.
 * Awake loads the two default badge texts and reads the starting badge states from the first image
 * of each group. SetNew and SetEvent later switch whole groups and keep the cached flags in step.
 */
using UnityEngine;

public class MenuButton : SpriteOnOff
{
	[SerializeField]
	private GameObject[] uiNewImages;

	[SerializeField]
	private UILabel uiNewText;

	[SerializeField]
	private GameObject[] uiEventImages;

	[SerializeField]
	private UILabel uiEventText;

	[SerializeField]
	private GameObject[] uiCustomObject;

	private bool _isShowNew;

	private bool _isShowEvent;

	private string newMarkString;

	private string eventMarkString;

	public bool isShowNew
	{
		get
		{
			return this._isShowNew;
		}
	}

	public bool isShowEvent
	{
		get
		{
			return this._isShowEvent;
		}
	}

	private void Awake()
	{
		this.newMarkString = StringTableManager.GetString(UIText.MenuNotifyN);
		this.eventMarkString = StringTableManager.GetString(UIText.WorldMapEventTitle);
		// Each starting flag comes from the first array entry only; if that entry is missing the
		// flag stays false.
		if (this.uiNewImages != null && this.uiNewImages.Length > 0 && this.uiNewImages[0] != null)
		{
			this._isShowNew = this.uiNewImages[0].gameObject.activeSelf;
		}
		if (this.uiEventImages != null && this.uiEventImages.Length > 0 && this.uiEventImages[0] != null)
		{
			this._isShowEvent = this.uiEventImages[0].gameObject.activeSelf;
		}
	}

	public void SetNew(bool isNew)
	{
		this._isShowNew = isNew;
		for (int i = 0; i < this.uiNewImages.Length; i++)
		{
			if (!(this.uiNewImages[i] == null))
			{
				this.uiNewImages[i].gameObject.SetActive(isNew);
			}
		}
		// The label is written only when the badge turns on; turning it off leaves the previous
		// text in place.
		if (isNew && this.uiNewText != null)
		{
			this.uiNewText.text = this.newMarkString;
		}
	}

	public bool IsNew()
	{
		// Reads the live active state of the first non-null image rather than _isShowNew, so it
		// reflects changes made to the images directly.
		for (int i = 0; i < this.uiNewImages.Length; i++)
		{
			if (!(this.uiNewImages[i] == null))
			{
				return this.uiNewImages[i].gameObject.activeSelf;
			}
		}
		return false;
	}

	public void SetEvent(bool isOn, string eventName = "")
	{
		this._isShowEvent = isOn;
		for (int i = 0; i < this.uiEventImages.Length; i++)
		{
			if (!(this.uiEventImages[i] == null))
			{
				this.uiEventImages[i].gameObject.SetActive(isOn);
			}
		}
		if (this.uiEventText != null && isOn)
		{
			// A null or empty name falls back to the localized default event title loaded in
			// Awake.
			if (string.IsNullOrEmpty(eventName))
			{
				this.uiEventText.text = this.eventMarkString;
			}
			else
			{
				this.uiEventText.text = eventName;
			}
		}
	}

	/// <summary>
	/// Example with three objects, index 1, isOn true and reverseAll true: the objects end off, on,
	/// off; with reverseAll false only object 1 changes. An index outside the array changes nothing
	/// unless reverseAll is set.
	/// </summary>
	public void SetCustomObject(int index, bool isOn, bool reverseAll = false)
	{
		for (int i = 0; i < this.uiCustomObject.Length; i++)
		{
			if (i == index)
			{
				this.uiCustomObject[i].SetActive(isOn);
			}
			else if (reverseAll)
			{
				this.uiCustomObject[i].SetActive(!isOn);
			}
		}
	}

	public void SetAllCustomObject(bool isOn)
	{
		for (int i = 0; i < this.uiCustomObject.Length; i++)
		{
			this.uiCustomObject[i].SetActive(isOn);
		}
	}
}
