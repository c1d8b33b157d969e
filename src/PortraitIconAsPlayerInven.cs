using UnityEngine;

public class PortraitIconAsPlayerInven : PortraitIconBase
{
}
