using UnityEngine;

public class PortraitIconAsMonster : PortraitIconBase
{
}
