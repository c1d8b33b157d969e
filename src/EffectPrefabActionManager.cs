using UnityEngine;

/// <summary>
/// Takes away the effect objects that a dungeon's event actions placed, by the tag they carry.
/// </summary>
public class EffectPrefabActionManager
{
	private static readonly EffectPrefabActionManager _instance = new EffectPrefabActionManager();

	public static EffectPrefabActionManager instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Destroys every active object in the scene tagged tagName.
	/// </summary>
	public void DestoryEffectObjTag(string tagName)
	{
		foreach (Object found in Object.FindObjectsOfType(typeof(GameObject)))
		{
			GameObject effectObject = (GameObject)found;
			if (effectObject.CompareTag(tagName))
			{
				Object.Destroy(effectObject);
			}
		}
	}
}
