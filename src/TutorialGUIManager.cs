using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial's layer over the screen: the marks, arrows, fades, texts and buttons the tutorial
/// actions show. Those with a view of their own (ResourceManager.CreateGUIPrefab(TutorialGUIRes))
/// are made under this object on first use, hidden, and kept by their TutorialGUIRes; the rest are
/// children of the layer. Actions show them; CloseSelectTutorialGui and CloseAllTutorialGUI hide them.
/// </summary>
public class TutorialGUIManager : MonoBehaviour
{
	/// <summary>
	/// Children of the layer (no views of their own).
	/// </summary>
	public Transform arrowTileGui;
	public Transform touchFinger;
	public Transform destinationMark;
	public Transform showMessgeBox;

	private readonly Dictionary<TutorialGUIRes, GameObject> guiObjects = new Dictionary<TutorialGUIRes, GameObject>();
	private TutorialSkipButton _tutorialUISkipButton;
	private TutorialKeepProcessButton _tutorialProcessEventButton;

	public UISprite fadeScreenSprite
	{
		get { return GetGUIObject(TutorialGUIRes.FadeScreen).GetComponent<UISprite>(); }
	}

	public GameObject fadeHoleDarkObj
	{
		get { return GetGUIObject(TutorialGUIRes.HoleFadeView); }
	}

	public Transform circleButtonTrans
	{
		get { return GetGUIObject(TutorialGUIRes.MarkCircle).transform; }
	}

	public UILabel explainText
	{
		get { return GetGUIObject(TutorialGUIRes.ExplainContent).GetComponentInChildren<UILabel>(); }
	}

	public UILabel miniDialogue
	{
		get { return GetGUIObject(TutorialGUIRes.MiniDialogue).GetComponentInChildren<UILabel>(); }
	}

	public Transform arrowNormalGui
	{
		get { return GetGUIObject(TutorialGUIRes.ArrowNormal).transform; }
	}

	public GameObject autoGridBox
	{
		get { return GetGUIObject(TutorialGUIRes.AutoGridBox); }
	}

	/// <summary>
	/// The view the direction mark actions copy for each mark.
	/// </summary>
	public GameObject pfResDirectDestMarkObj
	{
		get { return ResourceManager.LoadGUIPrefab(TutorialGUIRes.DirectDestMark); }
	}

	/// <summary>
	/// The tutorial's skip button, made under the layer on first use.
	/// </summary>
	public TutorialSkipButton tutorialUISkipButton
	{
		get
		{
			if (_tutorialUISkipButton == null)
			{
				_tutorialUISkipButton = CreateWidget(WidgetPrefabs().tutorialSkipPrefab);
			}
			return _tutorialUISkipButton;
		}
	}

	/// <summary>
	/// The button that keeps a tutorial step going, made under the layer on first use.
	/// </summary>
	public TutorialKeepProcessButton tutorialProcessEventButton
	{
		get
		{
			if (_tutorialProcessEventButton == null)
			{
				_tutorialProcessEventButton = CreateWidget(WidgetPrefabs().tutorialKeepProcessButton);
			}
			return _tutorialProcessEventButton;
		}
	}

	public bool IsEnableSkipButton()
	{
		return _tutorialUISkipButton != null;
	}

	public void HideTutorialSkipButton()
	{
		if (_tutorialUISkipButton != null)
		{
			_tutorialUISkipButton.HideOutOfView();
		}
	}

	public void CloseTutorialSkipButton()
	{
		if (_tutorialUISkipButton != null)
		{
			_tutorialUISkipButton.CloseWindow();
		}
	}

	public void DestroyTutorialSkipButton()
	{
		if (_tutorialUISkipButton != null)
		{
			Destroy(_tutorialUISkipButton.gameObject);
			_tutorialUISkipButton = null;
		}
	}

	/// <summary>
	/// Shows a line of the tutorial's system message (a step cleared).
	/// </summary>
	public void ShowSystemMessage(string message)
	{
		GameObject go = GetGUIObject(TutorialGUIRes.TutorialSystemMessage);
		go.SetActive(true);
		go.GetComponent<TutorialSystemMessage>().ShowSystemMessage(message);
	}

	/// <summary>
	/// Hides one of the tutorial's marks; AllClose hides them all.
	/// </summary>
	public void CloseSelectTutorialGui(TutorialGUIRes type)
	{
		if (type == TutorialGUIRes.AllClose)
		{
			CloseAllTutorialGUI();
			return;
		}

		Transform child = GetChild(type);
		if (child != null)
		{
			child.gameObject.SetActive(false);
			return;
		}

		GameObject go;
		if (guiObjects.TryGetValue(type, out go) && go != null)
		{
			go.SetActive(false);
		}
	}

	public void CloseAllTutorialGUI()
	{
		foreach (Transform child in new Transform[] { arrowTileGui, touchFinger, destinationMark, showMessgeBox })
		{
			if (child != null)
			{
				child.gameObject.SetActive(false);
			}
		}
		foreach (GameObject go in guiObjects.Values)
		{
			if (go != null)
			{
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Destroys a mark made from its view; the next use makes it anew.
	/// </summary>
	public void RemoveGUIObject(TutorialGUIRes type)
	{
		GameObject go;
		if (guiObjects.TryGetValue(type, out go))
		{
			guiObjects.Remove(type);
			if (go != null)
			{
				Destroy(go);
			}
		}
	}

	private Transform GetChild(TutorialGUIRes type)
	{
		switch (type)
		{
		case TutorialGUIRes.ArrowAniSprite: return arrowTileGui;
		case TutorialGUIRes.FingerMark: return touchFinger;
		case TutorialGUIRes.DestinationMark: return destinationMark;
		}
		return null;
	}

	private GameObject GetGUIObject(TutorialGUIRes type)
	{
		GameObject go;
		if (guiObjects.TryGetValue(type, out go) && go != null)
		{
			return go;
		}

		go = ResourceManager.CreateGUIPrefab(type);
		Transform t = go.transform;
		Vector3 localPosition = t.localPosition;
		Vector3 localScale = t.localScale;
		t.parent = transform;
		t.localPosition = localPosition;
		t.localScale = localScale;
		go.SetActive(false);

		guiObjects[type] = go;
		return go;
	}

	private static WidgetGUIPrefabs WidgetPrefabs()
	{
		return GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
	}

	private T CreateWidget<T>(T prefab) where T : Component
	{
		T widget = Instantiate(prefab) as T;
		UtilFunc.SetTransform(widget.gameObject, transform, prefab.transform);
		widget.gameObject.SetActive(false);
		return widget;
	}
}
