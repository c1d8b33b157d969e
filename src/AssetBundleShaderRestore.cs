/*
 * Re-resolves every shader used by this object's renderers, inactive ones included, by calling
 * Shader.Find with each material's current shader name and assigning the result back. A null
 * material slot is not touched and is logged as an error with the object name, renderer and slot
 * index.
 */
using UnityEngine;

public class AssetBundleShaderRestore : MonoBehaviour {

	public void RestoreShaders()
	{
		Renderer[] ptcsLi = transform.GetComponentsInChildren<Renderer>(true);
		for (int n = 0; n < ptcsLi.Length; ++n)
		{
			if(ptcsLi[n].sharedMaterials == null)
				continue;
			for (int k=0; k < ptcsLi[n].sharedMaterials.Length; k++)
			{
				if(ptcsLi[n].sharedMaterials[k] != null)
				{
					string name = ptcsLi[n].sharedMaterials[k].shader.name;
					ptcsLi[n].sharedMaterials[k].shader = Shader.Find(name);
				}
				else
				{
					string m = string.Format("Not Found Shader in list:{0} , renderer : {1} , materialIndex : {2}" , this.name , ptcsLi[n] , k );
					Debug.LogError(m);
				}
			}
		}
		ptcsLi = null;
	}
}
