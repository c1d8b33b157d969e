using UnityEngine;

/// <summary>
/// A row of page marks: as many shown as there are pages, the current one on and the rest off.
/// </summary>
public class SpriteOnOffGroup : MonoBehaviour
{
	[SerializeField]
	private SpriteOnOff[] marks = new SpriteOnOff[0];

	private int _count;

	/// <summary>Shows one mark per page (as many as there are marks) and turns on the given one.</summary>
	public void SetGroup(int count, int onIndex)
	{
		_count = Mathf.Min(count, marks.Length);
		for (int i = 0; i < marks.Length; ++i)
		{
			marks[i].gameObject.SetActive(i < _count);
		}
		SetOn(onIndex);
	}

	public void SetOn(int index)
	{
		for (int i = 0; i < _count; ++i)
		{
			marks[i].state = (i == index) ? ButtonState.On : ButtonState.Off;
		}
	}
}
