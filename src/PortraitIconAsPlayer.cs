using UnityEngine;

public class PortraitIconAsPlayer : MonoBehaviour
{
}
