/*
 * Only logs an error when the scene starts, because startup has to begin from MelrevanLogoScene
 * instead of this scene.
 */
using UnityEngine;

public class CyletixLogoSceneManager : MonoBehaviour 
{
	#region member variables
	[SerializeField]
	private GameObject uiCyletix;
	#endregion member variables

	#region unity methods
	// Use this for initialization
	void Start () 
	{
		string errorMessage = "CyletixLogoScene is not enable for China version. please start from MelrevanLogoScene";
		Debug.LogError(errorMessage);
	}
	#endregion unity methods
}
