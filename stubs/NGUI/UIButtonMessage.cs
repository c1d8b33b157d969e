// Stand-in for NGUI's UIButtonMessage: the base the game's PrefabAnimationPlay derives from, and the
// part a view wires a button with: a click sends the message functionName, with the clicked object, to
// the target (written from the game's calls and views).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (target != null && !string.IsNullOrEmpty(functionName))
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
