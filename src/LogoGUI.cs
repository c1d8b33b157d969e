using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The first scene's logo window. Shown when its scene manager activates it; once the logo has
/// stood for openDuration seconds it raises OnLogoOpenCompleteEvent, and CloseLogo hides it again.
/// </summary>
public class LogoGUI : MonoBehaviour
{
	// Channel id that the server-info request sends; the same default as NetworkManager's.
	public static string TSI_CHANNEL_ID = "5";

	public event Action OnLogoOpenCompleteEvent;

	[SerializeField]
	private float openDuration = 1.5f;

	void OnEnable()
	{
		StartCoroutine(OpenLogo());
	}

	private IEnumerator OpenLogo()
	{
		yield return new WaitForSeconds(openDuration);

		if (OnLogoOpenCompleteEvent != null)
		{
			OnLogoOpenCompleteEvent();
		}
	}

	public void CloseLogo()
	{
		gameObject.SetActive(false);
	}
}
