// Stand-in for NGUI's UISlider: a bar filled from 0 to 1 (progress bars and gauges). It keeps its
// value and runs onChange when the value changes (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] protected float rawValue = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>The fill, 0 to 1.</summary>
	public float value
	{
		get { return rawValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (rawValue != v)
			{
				rawValue = v;
				EventDelegate.Execute(onChange);
			}
		}
	}
}
