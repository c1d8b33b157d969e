/*
 * An empty MonoBehaviour whose OnEnable and OnDisable hooks do nothing.
 */
using UnityEngine;

public class TestEnable : MonoBehaviour
{
    void OnEnable()
    {
    }
	
    void OnDisable()
    {
    }
}
