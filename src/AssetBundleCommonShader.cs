using UnityEngine;

public class AssetBundleCommonShader : MonoBehaviour {

	/// <summary>
	/// Holds shader and material references only; this component does no work of its own.
	/// </summary>
	public Shader[] list;
	public GameObject[] commonMaterialGO;
	// Use this for initialization
	void Start () {
		
	}
}
