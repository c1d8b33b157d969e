/*
 * A MonoBehaviour type that adds no fields or methods of its own.
 */
using UnityEngine;

public class TurnMessageGUI : MonoBehaviour
{
}
