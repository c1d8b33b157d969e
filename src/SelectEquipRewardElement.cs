/*
 * A MonoBehaviour component type declaring no fields or methods of its own.
 */
using UnityEngine;

public class SelectEquipRewardElement : MonoBehaviour
{
}
