// Stand-in for NGUI's UIInput: a text field. Its label shows the value, or the default text while
// the value is empty. Setting value (as typing does) runs onChange; Submit runs onSubmit, as the
// return key does (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	/// <summary>Most characters the field holds; 0 for no limit.</summary>
	public int characterLimit;
	/// <summary>The text the label shows while the field is empty.</summary>
	public string mDefaultText = string.Empty;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] protected string mValue = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? string.Empty;
			if (characterLimit > 0 && v.Length > characterLimit)
			{
				v = v.Substring(0, characterLimit);
			}
			if (mValue != v)
			{
				mValue = v;
				UpdateLabel();
				EventDelegate.Execute(onChange);
			}
		}
	}

	protected void Start()
	{
		UpdateLabel();
	}

	/// <summary>Hands the typed value in (the return key).</summary>
	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}

	private void UpdateLabel()
	{
		if (label != null)
		{
			label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
		}
	}
}
