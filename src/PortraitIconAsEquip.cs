using UnityEngine;

public class PortraitIconAsEquip : MonoBehaviour
{
}
