using UnityEngine;

/// <summary>
/// The screen effects of the nightmare dungeon's scenario, under the GUI anchor: a full-screen
/// sprite the black-out and white-out actions fade (fadeScreenObj) and a full-screen quad whose
/// material the spotlight action shapes into holes of light (holeScreenObj). Both start hidden.
/// </summary>
public class NightmareScenarioEffectManager : MonoBehaviour
{
	public GameObject fadeScreenObj { get; private set; }
	public GameObject holeScreenObj { get; private set; }

	void Awake()
	{
		fadeScreenObj = CreateScreenObject("FadeScreen");
		UISprite fadeSprite = fadeScreenObj.AddComponent<UISprite>();
		fadeSprite.SetDimensions(Mathf.CeilToInt(GUIManager.instance.uiWidth), Mathf.CeilToInt(GUIManager.instance.uiHeight));

		holeScreenObj = CreateScreenObject("HoleScreen");
		holeScreenObj.AddComponent<MeshRenderer>();
	}

	private GameObject CreateScreenObject(string objectName)
	{
		GameObject screenObject = new GameObject(objectName);
		screenObject.transform.parent = transform;
		screenObject.transform.localPosition = Vector3.zero;
		screenObject.transform.localScale = Vector3.one;
		screenObject.layer = gameObject.layer;
		screenObject.SetActive(false);
		return screenObject;
	}
}
