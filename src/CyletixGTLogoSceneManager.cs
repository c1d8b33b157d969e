using UnityEngine;

public class CyletixGTLogoSceneManager : MonoBehaviour 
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
		// This scene only reports an error; startup goes through MelrevanLogoScene.
		string errorMessage = "CyletixGTLogoScene is not enable for China version. please start from MelrevanLogoScene";
		Debug.LogError (errorMessage);
	}
	#endregion unity methods
}
