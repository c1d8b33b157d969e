using System;
using UnityEngine;

/// <summary>
/// One path of a curve tween: its points (offsets from where the tween starts), the time it takes
/// and its easing.
/// </summary>
[Serializable]
public class Vector3Path
{
	public Vector3[] path;
	public float playTime;
	public Holoville.HOTween.EaseType easeType;
}
