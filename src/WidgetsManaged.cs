/*
 * Snapshots the alpha and color of the sprites and labels under this object so they can be changed
 * together and put back. Init records them, and the SetAllComponets methods overwrite them.
 * Resotre, which also runs on disable, writes the saved values back.
 */
using UnityEngine;
using System.Collections.Generic;

// 현재 UI 프리팹에서 사용중인 Widget( UILabel, UISprite )들을 자동으로 저장/복구 하는 클래스
public class WidgetsManaged : MonoBehaviour
{
	/// <summary>
	/// Three parallel lists: the alpha and color at index i belong to the widget at index i. They
	/// stay null until Init runs, and Resotre and the setters need them.
	/// </summary>
	private List<UIWidget> uiWidgets = null;
	private List<float> uiWidgetsAlpha = null;
	private List<Color> uiWidgetsColor = null;

	public WidgetsManaged() {}
	
	void Awake()
	{
	}

    // Use this for initialization
    void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
        Resotre();
	}

    public void Init()
    {
		// GetComponentsInChildren includes this object itself and, without includeInactive, only
		// active objects, so widgets inactive at Init are not saved.
		UISprite[] uiSprites = transform.GetComponentsInChildren<UISprite>();
		UILabel[] uiLabels = transform.GetComponentsInChildren<UILabel>();
		
		// Calling Init again clears and rebuilds the snapshot from the current values.
		if (uiWidgets == null) {
			uiWidgets = new List<UIWidget>();
			uiWidgetsAlpha = new List<float>();
			uiWidgetsColor = new List<Color>();
		} else {
			uiWidgets.Clear();
			uiWidgetsAlpha.Clear();
			uiWidgetsColor.Clear();
		}
		
		foreach (UISprite uiWidAlpha in uiSprites)
        {
            uiWidgets.Add(uiWidAlpha);
			uiWidgetsAlpha.Add(uiWidAlpha.alpha);
			uiWidgetsColor.Add(uiWidAlpha.color);
		}

		foreach (UILabel uiWidget in uiLabels)
        {
            uiWidgets.Add(uiWidget);
			uiWidgetsAlpha.Add(uiWidget.alpha);
            uiWidgetsColor.Add(uiWidget.color);
		}
		
	}

	public void Resotre()
	{
		for (int i = 0; i < uiWidgets.Count; i++)
		{
            if (uiWidgets[i] != null) // 제거가능한 오브젝트인데, 저장해뒀던 것들은 null 처리가 된다. AlwaysShowGUI, QuestGUI 등에 포함된 QuestInfoIcon
            {
                uiWidgets[i].alpha = uiWidgetsAlpha[i];
                uiWidgets[i].color = uiWidgetsColor[i];
            }
		}
	}

	public void SetAllComponetsAlpha(float alpha)
	{
		for (int i = 0; i < uiWidgets.Count; i++)
		{
			if (uiWidgets[i] != null)
			{
				uiWidgets[i].alpha = alpha;
			}
		}
	}
	
	public void SetAllComponetsColor(Color color)
	{		
		for (int i = 0; i < uiWidgets.Count; i++)
		{
			if (uiWidgets[i] != null)
			{
				uiWidgets[i].color = color;
			}
		}
	}
}
