// Stand-in for NGUI's UIButtonMessage: on a click it sends a named message, with the clicked object as
// the argument, to a target object (this one when none is set) (written from the game's calls).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	protected void OnClick()
	{
		if (enabled && !string.IsNullOrEmpty(functionName))
		{
			(target != null ? target : gameObject).SendMessage(functionName, gameObject);
		}
	}
}
