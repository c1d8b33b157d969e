/*
 * Plays the UITweeners under this object in order of their tweenGroup. Enabling the object starts
 * group 0, and each later call to PlayNextTween starts the next group. When no tweener belongs to
 * the current group or any later one, OnTweenAllCompleteEvent is raised. Nothing in this class
 * advances to the next group on its own; that is left to the caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenPlayAsSequence : MonoBehaviour
{
	public TweenPlayAsSequence()
	{
	}

	public event TweenPlayAsSequence.OnTweenAllCompleteHandler OnTweenAllCompleteEvent;

	private void Awake()
	{
		this.GetTweens();
	}

	private void OnEnable()
	{
		this.playIndex = -1;
		this.PlayNextTween();
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	private void GetTweens()
	{
		this.tweensList.Clear();
		// Makes the object active for the duration of the search, then restores its previous
		// activeSelf.
		bool activeSelf = base.gameObject.activeSelf;
		base.gameObject.SetActive(true);
		Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			UITweener[] components = transform.GetComponents<UITweener>();
			foreach (UITweener item in components)
			{
				this.tweensList.Add(item);
			}
		}
		base.gameObject.SetActive(activeSelf);
	}

	public void PlayNextTween()
	{
		this.playIndex++;
		int num = 0;
		bool flag = false;
		// Example: with groups {0, 0, 2}, index 1 matches nothing, but group 2 is still ahead, so
		// the event is not raised; index 3 raises it.
		foreach (UITweener uitweener in this.tweensList)
		{
			if (this.playIndex == uitweener.tweenGroup)
			{
				uitweener.ResetToBeginning();
				uitweener.enabled = true;
				num++;
			}
			else if (this.playIndex < uitweener.tweenGroup)
			{
				flag = true;
			}
		}
		if (!flag && num == 0)
		{
			TweenPlayAsSequence.OnTweenAllCompleteHandler onTweenAllCompleteEvent = this.OnTweenAllCompleteEvent;
			if (onTweenAllCompleteEvent != null)
			{
				onTweenAllCompleteEvent();
			}
		}
	}

	private int playIndex = -1;

	private List<UITweener> tweensList = new List<UITweener>();

	public delegate void OnTweenAllCompleteHandler();
}
