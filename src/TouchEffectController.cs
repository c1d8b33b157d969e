/*
 * A lazily found or created singleton that plays a button-confirm effect when input lands on an
 * object that has a UIButton. HandleInput is static and throttled by one shared timestamp, so
 * inputs closer together than gapTime produce no effect.
 */
using UnityEngine;

public class TouchEffectController : MonoBehaviour {
    static float gapTime = 0.2f;
    static float preEffectTime;
    #region Singleton
    private static TouchEffectController _instance;
    public static TouchEffectController instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TouchEffectController)) as TouchEffectController;
                if (_instance == null) 
                {
                    GameObject go = new GameObject("TouchEffectController");
                    _instance = go.AddComponent<TouchEffectController>();
                    // A created instance is parented under GameApp's transform.
                    go.transform.parent = GameApp.instance.transform;
                }
            }

            return _instance; 
        }
    }
    #endregion

    public static void HandleInput(Transform transform, Vector3 position)
    {
        // Example: after an effect at 1.0 s, input at 1.15 s is ignored and input at 1.25 s is
        // handled. The timestamp also updates for objects without a UIButton, so those inputs
        // start a new 0.2 s window too.
        float backTime = Time.time - preEffectTime;

        if (backTime > gapTime)
        {  
            preEffectTime = Time.time;
            if(transform.GetComponent<UIButton>() != null)
            {
                instance.ButtonEffect(transform, position);
            } 
        }
    }

    public void ButtonEffect(Transform transform, Vector3 position)
    {
        Vector3 worldPos = position;
        // The effect sits 0.5 units further along negative z than the button's own z.
        worldPos.z = transform.position.z + -0.5f;

        if(GUIManager.instance != null)
        {
            GUIManager.instance.touchEffectManager.PlayEffect(EffectId.ButtonOk, transform.gameObject, worldPos);
        }
    }
}
