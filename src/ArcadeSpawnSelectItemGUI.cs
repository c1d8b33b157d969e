using UnityEngine;

public class ArcadeSpawnSelectItemGUI : WindowGUI
{
}
