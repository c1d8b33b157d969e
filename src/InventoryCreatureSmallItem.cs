/*
 * An empty component class deriving from MonoBehaviour.
 */
using UnityEngine;

public class InventoryCreatureSmallItem : MonoBehaviour
{
}
