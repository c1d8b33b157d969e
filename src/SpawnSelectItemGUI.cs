using UnityEngine;

public class SpawnSelectItemGUI : WindowGUI
{
}
