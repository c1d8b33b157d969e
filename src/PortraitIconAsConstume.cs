using UnityEngine;

public class PortraitIconAsConstume : MonoBehaviour
{
}
