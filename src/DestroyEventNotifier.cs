/*
 * Raises OnDestroyEvent with itself when its GameObject is destroyed, so other objects can react.
 */
using UnityEngine;

public class DestroyEventNotifier : MonoBehaviour
{
    public delegate void OnDestroyHandler(DestroyEventNotifier notifier);

    public event OnDestroyHandler OnDestroyEvent;

    private void OnDestroy()
    {
        if( OnDestroyEvent != null)
        {
            OnDestroyEvent(this);
        }
    }
}
