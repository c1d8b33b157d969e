// Stand-in for NGUI's UICamera: the component that turns touches into messages on the widget under
// them. There is no screen here: the host names the touched object and calls Click, which
// sends the same messages NGUI sends on a touch release over that object (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	/// <summary>The state of one touch: what it drags, whether its release clicks.</summary>
	public class MouseOrTouch
	{
		public GameObject dragged;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	private static readonly List<UICamera> cameras = new List<UICamera>();

	/// <summary>The touch being handled (a blank touch when none is).</summary>
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static int currentTouchID = -1;
	/// <summary>Where the last touch met its object (the object's position).</summary>
	public static RaycastHit lastHit;
	/// <summary>The object under the touch (where a drag ends).</summary>
	public static GameObject hoveredObject;

	private void Awake()
	{
		cameras.Add(this);
	}

	private void OnDestroy()
	{
		cameras.Remove(this);
	}

	/// <summary>Touch input is taken while an event camera is enabled (the game disables it to lock
	/// input while a packet is out). A scene without any event camera takes the host's touches too.</summary>
	public static bool inputEnabled
	{
		get
		{
			if (cameras.Count == 0)
			{
				return true;
			}
			for (int i = 0; i < cameras.Count; ++i)
			{
				if (cameras[i].enabled && cameras[i].gameObject.activeInHierarchy)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>A touch on the object: press, release, then the click, as NGUI sends them.
	/// Returns false when input is locked or the object can't be touched.</summary>
	public static bool Click(GameObject go)
	{
		if (!Press(go))
		{
			return false;
		}
		Notify(go, "OnPress", false);
		if (currentTouch.clickNotification != ClickNotification.None)
		{
			Notify(go, "OnClick", null);
		}
		EndTouch();
		return true;
	}

	/// <summary>Presses a touch on the object (OnPress true) when input is taken and a touch can
	/// reach it: active, and its collider (if it has one) enabled.</summary>
	private static bool Press(GameObject go)
	{
		if (!inputEnabled || go == null || !go.activeInHierarchy)
		{
			return false;
		}
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
		{
			return false;
		}
		currentTouchID = 0;
		currentTouch = new MouseOrTouch();
		lastHit = new RaycastHit();
		lastHit.point = go.transform.position;
		Notify(go, "OnPress", true);
		return true;
	}

	private static void EndTouch()
	{
		currentTouchID = -1;
	}

	private static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}
