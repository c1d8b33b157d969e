/*
 * Exposes a limit-break scene's model parent as a GameObject and its inspector-set duration; Start
 * does nothing.
 */
using UnityEngine;

public class DirectCreatureLimitBreak : MonoBehaviour
{
    [SerializeField]
    private Camera                      directCamera;
    [SerializeField]
    private Transform                   modelParent;
    [SerializeField]
    private float                       limitBreakTime;

    void Start ()
    {
        
    }

    public GameObject GetModelParent()
    {
        return modelParent.gameObject;
    }
    public float GetLimitBreakTime()
    {
        return limitBreakTime;
    }
}
