/*
 * Sits on the tweened object, takes iTween's OnCompleteTweening message, and raises
 * OnCompleteEvent only when the sent action matches notifiee.
 */
using UnityEngine;

public class TweeningActionNotifier : MonoBehaviour
{
	public delegate void OnComplete(TweeningActionNotifier notifier);
	public event OnComplete OnCompleteEvent;

	public TweeningAction notifiee
	{
		get;
		set;
	}

	void OnCompleteTweening(TweeningAction action)
	{
		if(notifiee != null)
		{
			if (notifiee.IsEqual(action) == true)
			{
				if(OnCompleteEvent != null)
				{
					OnCompleteEvent(this);
				}
			}
		}
	}
}
