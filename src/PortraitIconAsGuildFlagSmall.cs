using UnityEngine;

public class PortraitIconAsGuildFlagSmall : PortraitIconBase
{
}
