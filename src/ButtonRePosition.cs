/*
 * GapRect stores left, right, top and bottom offsets as one serializable value, which
 * ButtonRePosition exposes in the inspector without using it itself.
 */
using UnityEngine;

[System.Serializable]
public class GapRect
{
	public float left = 0.0f;
	public float right = 0.0f;
	public float top = 0.0f;
	public float bottom = 0.0f;

	public GapRect(float left, float right, float top, float bottom)
	{
		this.left = left;
		this.right = right;
		this.top = top;
		this.bottom = bottom;
	}
}

public class ButtonRePosition : MonoBehaviour
{
	[SerializeField] public GapRect gapRectForRePosition;	//! 곂쳐질때 보정하기 위해서 설정하는값.
}
