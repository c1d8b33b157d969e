// The screen as text, for the host: the open windows with the text of their labels and buttons, and
// the touch and keyboard input that a click on a button or typing into an input gives.
using System.IO;
using UnityEngine;

public static class ScreenText
{
	public static void Show(TextWriter output)
	{
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (go.transform.parent == null && go.activeInHierarchy)
				Show(go.transform, output, 0);
		}
	}

	static void Show(Transform t, TextWriter output, int depth)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		string line = Describe(t.gameObject);
		if (line != null)
			output.WriteLine(new string(' ', depth * 2) + PathOf(t) + line);
		foreach (Transform child in t)
			Show(child, output, line != null ? depth + 1 : depth);
	}

	// What a person sees of an object: a window's name, a label's text as printed, a button or an input.
	static string Describe(GameObject go)
	{
		string text = "";
		foreach (Component c in go.GetComponents<Component>())
		{
			if (IsWindow(c))
				text += " [window " + c.GetType().Name + "]";
			else if ((c is UIButton || c is UIEventListener) && !text.Contains(" [button]"))
				text += " [button]";
			else if (c is UIInput)
				text += " [input] " + ((UIInput)c).value;
			else if (c is UILabel && !string.IsNullOrEmpty(((UILabel)c).text))
				text += " \"" + NGUIText.StripSymbols(((UILabel)c).text) + "\"";
		}
		return text.Length == 0 ? null : text;
	}

	// A window is a WindowGUI, or a screen of the game's own named ...GUI (the logo).
	static bool IsWindow(Component c)
	{
		for (System.Type t = c.GetType(); t != null; t = t.BaseType)
		{
			if (t.Name == "WindowGUI")
				return true;
		}
		return c is MonoBehaviour && c.GetType().Assembly.GetName().Name == "Game" && c.GetType().Name.EndsWith("GUI");
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// The active object at a path of names from a root ("Root/Child/Button").
	public static GameObject Find(string path)
	{
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (go.transform.parent != null || !go.activeInHierarchy)
				continue;
			if (path == go.name)
				return go;
			if (path.StartsWith(go.name + "/"))
			{
				Transform found = go.transform.Find(path.Substring(go.name.Length + 1));
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
		}
		return null;
	}

	public static bool Click(GameObject go)
	{
		return go != null && UICamera.Click(go);
	}

	public static bool Type(GameObject go, string text)
	{
		UIInput input = go == null ? null : go.GetComponentInChildren<UIInput>();
		if (input == null)
			return false;
		input.value = text;
		input.Submit();
		return true;
	}
}
