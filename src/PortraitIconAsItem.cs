using UnityEngine;

public class PortraitIconAsItem : MonoBehaviour
{
}
