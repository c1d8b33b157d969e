using UnityEngine;

public class EquipmentDictionaryElement : MonoBehaviour
{
}
