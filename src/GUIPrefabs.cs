using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the objects that make a group of windows for a scene (UnionGUIPrefabs): it keeps the
/// latest window it made of each type and destroys it on request.
/// </summary>
public class GUIPrefabs : MonoBehaviour
{
	protected Dictionary<WindowType, WindowGUI> registeredWindows = new Dictionary<WindowType, WindowGUI>();

	/// <summary>
	/// Destroys the window of the type that this group made, if it still has one.
	/// </summary>
	protected void DestroyGUI(WindowType windowType)
	{
		WindowGUI window;
		if (!registeredWindows.TryGetValue(windowType, out window))
			return;

		registeredWindows.Remove(windowType);
		if (window != null)
		{
			Destroy(window.gameObject);
		}
	}
}
