using UnityEngine;

public class PortraitIconAsMonster : MonoBehaviour
{
}
