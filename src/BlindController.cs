/*
 * Opens the Blind window while this object is enabled and closes it when disabled, and on enable
 * sends an event hiding or showing the game background according to isDisableGameBackground.
 */
using UnityEngine;

public class BlindController : MonoBehaviour
{
	[SerializeField] private bool isDisableGameBackground = false;

    void OnEnable()
    {
		// 차단 GUI 생성
        if (GUIManager.instance != null)
			GUIManager.instance.OpenWindow(WindowType.Blind);

		if(isDisableGameBackground)
			EventGenerator.instance.UpdateGUI(GUIEventType.DisableGameBackground);
		else
			EventGenerator.instance.UpdateGUI(GUIEventType.EnableGameBackground);
    }

	void OnDisable()
    {
		// 차단 GUI 파괴
		if (GUIManager.instance != null)
			GUIManager.instance.CloseWindow(WindowType.Blind);
    }
}
