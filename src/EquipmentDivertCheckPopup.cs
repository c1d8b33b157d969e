using UnityEngine;

public class EquipmentDivertCheckPopup : MonoBehaviour
{
}
