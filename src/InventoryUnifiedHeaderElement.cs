/*
 * A component class that has no members.
 */
using UnityEngine;

public class InventoryUnifiedHeaderElement : MonoBehaviour
{
}
