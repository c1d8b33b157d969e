/*
 * A MonoBehaviour component type that declares no fields or methods.
 */
using UnityEngine;

public class ScenarioSkipButton : MonoBehaviour
{
}
