/*
 * A MonoBehaviour with nothing declared inside it.
 */
using UnityEngine;

public class HeroInfoEquipmentElement : MonoBehaviour
{
}
