using UnityEngine;

public class EquipmentTranscendCheckPopup : MonoBehaviour
{
}
