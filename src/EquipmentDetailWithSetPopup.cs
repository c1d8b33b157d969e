/*
 * A MonoBehaviour that adds nothing beyond its type to a GameObject.
 */
using UnityEngine;

public class EquipmentDetailWithSetPopup : MonoBehaviour
{
}
