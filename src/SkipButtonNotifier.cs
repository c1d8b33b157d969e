/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SkipButtonNotifier : MonoBehaviour
{
}
