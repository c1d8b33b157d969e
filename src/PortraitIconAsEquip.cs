using UnityEngine;

public class PortraitIconAsEquip : PortraitIconBase
{
}
