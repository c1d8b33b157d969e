// Stand-in for NGUI's NGUITools: helpers to build and take apart widget trees (written from the
// game's calls).
using UnityEngine;

public static class NGUITools
{
	/// <summary>The size of the screen in pixels.</summary>
	public static Vector2 screenSize
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	/// <summary>A copy of the prefab placed under the parent at its origin, unrotated, at unit scale,
	/// on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>The component of the type on the object or its nearest parent that has one.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	/// <summary>Destroys the object at the frame's end; a GameObject leaves its parent at once, so it
	/// no longer counts among the children.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	/// <summary>Shows or hides the object, running OnEnable/OnDisable down its tree.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	/// <summary>Tells the widgets under the object that its parent changed, so they find their panel
	/// again; the stand-in's widgets look their panel up when asked, so there is nothing to refresh.</summary>
	public static void MarkParentAsChanged(GameObject go)
	{
	}
}
