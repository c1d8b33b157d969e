/*
 * Shows the logo, then loads TitleScene additively and hands control to it. Both handlers are
 * attached to the logo's open-complete event, and each unsubscribes itself, so each runs once. One
 * loads the scene and closes the logo. The other waits for that load, waits one more frame, opens
 * the patch UI and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class MelrevanLogoSceneManager : MonoBehaviour 
{
	#region member variables
	[SerializeField]
	private LogoGUI uiLogo;
	private bool isCompleteTitle = false;
	#endregion member variables

	#region unity methods
	// Use this for initialization
	void Awake () 
	{
		uiLogo.OnLogoOpenCompleteEvent += OnOpenLogo;
		uiLogo.OnLogoOpenCompleteEvent += OpenTitleScene;

		uiLogo.gameObject.SetActive(true);
	}
	#endregion unity methods

	#region private methods
	private void OnOpenLogo()
	{
		uiLogo.OnLogoOpenCompleteEvent -= OnOpenLogo;
		StartCoroutine(StartLoadAsynTitle());
	}
	
	private IEnumerator StartLoadAsynTitle()
	{
		isCompleteTitle = false;
		AsyncOperation async = Application.LoadLevelAdditiveAsync("TitleScene");
		yield return async;
		isCompleteTitle = true;
		uiLogo.CloseLogo();
	}
	
	private void OpenTitleScene()
	{
		uiLogo.OnLogoOpenCompleteEvent -= OpenTitleScene;
		StartCoroutine(OpenTitleSceneCoroutin());
	}
	
	private IEnumerator OpenTitleSceneCoroutin()
	{
		while(!isCompleteTitle)
		{
			yield return null;
		}
		yield return null; // gui가 닫힐 때까지 대기
		
		TitleSceneManager.instance.OpenPatchUI();
		UtilFunc.Destroy(gameObject);
	}
	#endregion private methods
}
