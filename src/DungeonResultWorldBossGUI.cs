using UnityEngine;

public class DungeonResultWorldBossGUI : WindowGUI
{
}
