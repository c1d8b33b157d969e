// Stand-in for NGUI's UIToggle: a check box or, with a group number, one of a set of radio buttons.
// A click flips it; checking one of a group unchecks the others; every change runs onChange
// (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	private static readonly List<UIToggle> list = new List<UIToggle>();

	/// <summary>Toggles sharing a non-zero group are radio buttons: one is checked at a time.</summary>
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	protected void OnEnable()
	{
		list.Add(this);
	}

	protected void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>A click checks the toggle, or unchecks a plain check box.</summary>
	protected void OnClick()
	{
		if (enabled)
		{
			value = group == 0 ? !value : true;
		}
	}

	/// <summary>Changes the state; checking a grouped toggle first unchecks the rest of its group.
	/// onChange runs on each toggle that changed.</summary>
	public void Set(bool state)
	{
		if (mIsActive == state)
		{
			return;
		}
		if (state && group != 0)
		{
			UIToggle[] others = list.ToArray();
			for (int i = 0; i < others.Length; ++i)
			{
				if (others[i] != this && others[i].group == group)
				{
					others[i].Set(false);
				}
			}
		}
		mIsActive = state;
		EventDelegate.Execute(onChange);
	}
}
