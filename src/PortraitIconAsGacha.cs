using UnityEngine;

public class PortraitIconAsGacha : PortraitIconBase
{
}
