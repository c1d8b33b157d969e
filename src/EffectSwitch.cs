/*
 * Registers its GameObject with EffectManager as a UI-depth effect on start and unregisters it
 * when destroyed.
 */
using UnityEngine;

public class EffectSwitch : MonoBehaviour
{
	// Use this for initialization
	void Start() {        
        EffectManager.instance.AddUIDepthEffect(gameObject);
    }
    
    void OnDestroy()
    {
        // The instance getter may return null, or create a manager if GameApp exists.
        if (EffectManager.instance != null)
            EffectManager.instance.RemoveUIDepthEffect(gameObject);
    }
}
