using UnityEngine;

public class EquipmentDisassemleStone : MonoBehaviour
{
}
