using UnityEngine;

public class ClearDirectRegionGUI : WindowGUI
{
}
