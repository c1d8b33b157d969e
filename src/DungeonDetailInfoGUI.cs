using UnityEngine;

public class DungeonDetailInfoGUI : WindowGUI
{
}
