using UnityEngine;

public class PortraitIconAsPlayerInven : MonoBehaviour
{
}
