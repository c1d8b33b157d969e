// Stand-in for NGUI's UIDragDropRoot: the object that dragged items are moved under while dragged
// (written from the game's calls).
using UnityEngine;

public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;

	protected void OnEnable()
	{
		root = transform;
	}

	protected void OnDisable()
	{
		if (root == transform)
		{
			root = null;
		}
	}
}
