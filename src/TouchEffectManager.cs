/*
 * Spawns effects at a world position and sets their NGUI render queue from the owner's nearest
 * parent UIPanel. Each effect is parented here with a DestoryEffectTimer. That component is how
 * RemoveAllEffect and ChangeAllEffectLayer find the effects among this object's children.
 */
using UnityEngine;

public class TouchEffectManager : MonoBehaviour
{
	public void PlayEffect(EffectId effectId, GameObject effectOwner, Vector3 position)
	{
		PlayEffect_SetAndRegisterEffect(EffectManager.CreateEffect(effectId, effectOwner, true), effectOwner, position);
	}

	private void PlayEffect_SetAndRegisterEffect(GameObject effect, GameObject effectOwner, Vector3 position)
	{
		// A failed effect creation is ignored, and nothing is registered.
		if(effect == null)
			return;

		effect.transform.position = position;

		NGUISetRenderQueue nguiRenderer = effect.gameObject.AddComponent<NGUISetRenderQueue>();
		UIPanel panel = NGUITools.FindInParents<UIPanel>(effectOwner);
		nguiRenderer.SetRenderQueue(panel, 200);

		RegisterEffect(effect);
	}

	private void RegisterEffect(GameObject effectGo)
	{
		effectGo.transform.parent = this.transform;
		// The timer is added only if missing, so an effect that already has one is not given a
		// second.
		if(effectGo.GetComponent<DestoryEffectTimer>() == null)
			effectGo.AddComponent<DestoryEffectTimer>();
	}

	public void RemoveAllEffect()
	{
		DestoryEffectTimer[] effctList = this.gameObject.GetComponentsInChildren<DestoryEffectTimer>();
		foreach(DestoryEffectTimer effect in effctList)
		{
			UtilFunc.Destroy(effect.gameObject);
		}
	}

	public void ChangeAllEffectLayer(int layer)
	{
		DestoryEffectTimer[] effctList = this.gameObject.GetComponentsInChildren<DestoryEffectTimer>();
		foreach(DestoryEffectTimer effect in effctList)
		{
			// Only each effect's root object changes layer. Its children keep their own.
			effect.gameObject.layer = layer;
		}
	}
};
