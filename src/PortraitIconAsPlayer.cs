using UnityEngine;

public class PortraitIconAsPlayer : PortraitIconBase
{
}
