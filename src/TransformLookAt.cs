/*
 * Each frame, turns this object to face TargetObject whenever one is assigned.
 */
using UnityEngine;

public class TransformLookAt : MonoBehaviour {

    public Transform TargetObject;

    void Update()
    {
        if (TargetObject == null)
            return;
        this.transform.LookAt(this.TargetObject);
    }
}
