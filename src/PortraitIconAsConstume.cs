using UnityEngine;

public class PortraitIconAsConstume : PortraitIconBase
{
}
