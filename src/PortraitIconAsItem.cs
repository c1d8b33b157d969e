using UnityEngine;

public class PortraitIconAsItem : PortraitIconBase
{
}
