/*
 * A MonoBehaviour component type with no fields or methods declared.
 */
using UnityEngine;

public class ShopCostumeListItem : MonoBehaviour
{
}
