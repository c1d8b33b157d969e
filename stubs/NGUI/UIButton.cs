// Stand-in for NGUI's UIButton: a clickable widget object. A click (UICamera.Click, or the OnClick
// message) runs its onClick delegates while the button is enabled; the hover/pressed colours are kept
// for the renderer (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>The text of the button's label (the first label under it).</summary>
	public string titleText
	{
		get
		{
			UILabel label = GetComponentInChildren<UILabel>();
			return label != null ? label.text : string.Empty;
		}
		set
		{
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = value;
			}
		}
	}

	protected void OnClick()
	{
		if (enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
