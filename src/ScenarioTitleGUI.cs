/*
 * A MonoBehaviour type with no members beyond what MonoBehaviour provides.
 */
using UnityEngine;

public class ScenarioTitleGUI : MonoBehaviour
{
}
