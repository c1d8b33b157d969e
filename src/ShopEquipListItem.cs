/*
 * A MonoBehaviour type that adds no members of its own.
 */
using UnityEngine;

public class ShopEquipListItem : MonoBehaviour
{
}
