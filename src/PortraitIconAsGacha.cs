using UnityEngine;

public class PortraitIconAsGacha : MonoBehaviour
{
}
