/*
 * Exposes an awakening scene's model parent and its serialized duration, and shows only the
 * TypesOnOff entry that a job type's value indexes.
 */
using UnityEngine;
using UnityEngine.Events;

public class DirectCreatureAwakening : MonoBehaviour
{
    [SerializeField]
    private Camera                      directCamera;
    [SerializeField]
    private Transform                   modelParent;
    [SerializeField]
    private float                       awakeningTime;

    [SerializeField]
    private TypesOnOff                  jobTypeOnOff;

    void Start ()
    {
        // Start replaces any inspector-assigned TypesOnOff with this object's own component, which
        // SetJobType then uses.
        jobTypeOnOff        = GetComponent<TypesOnOff>();
    }
    public void SetJobType(JobType jobType)
    {
        jobTypeOnOff.OnOnlyAtIndex((byte)jobType);
    }

    public GameObject GetModelParent()
    {
        return modelParent.gameObject;
    }
    public float GetAwakeningTime()
    {
        return awakeningTime;
    }
}
