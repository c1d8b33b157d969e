/*
 * While a popup is enabled, moves it to the shared popup depth on z (unless setPosition is off),
 * asks ResourceManager to turn off the lobby character effect and asks EffectManager to hide
 * UI-depth effects. OnDisable reverses the two manager requests, and each request is skipped when
 * its manager instance is missing.
 */
using UnityEngine;

public class PopupHelper : MonoBehaviour
{
	[SerializeField]
	public bool setPosition = true;

	private void OnEnable()
	{
		if (this.setPosition)
		{
			Vector3 localPosition = base.transform.localPosition;
			localPosition.z = GameDefs.PopupPosition.z;
			base.transform.localPosition = localPosition;
		}
		if (null != ResourceManager.instance)
		{
			ResourceManager.instance.RequestDeactiveLobbyCharacterEffect();
		}
		if (null != EffectManager.instance)
		{
			EffectManager.instance.SetActiveAllUIDepthEffect(this, false);
		}
	}

	private void OnDisable()
	{
		if (null != ResourceManager.instance)
		{
			ResourceManager.instance.RequestActiveLobbyCharacterEffect();
		}
		if (null != EffectManager.instance)
		{
			EffectManager.instance.SetActiveAllUIDepthEffect(this, true);
		}
	}
}
