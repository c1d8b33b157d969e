using UnityEngine;

public class PortraitIconAsGuildFlagSmall : MonoBehaviour
{
}
