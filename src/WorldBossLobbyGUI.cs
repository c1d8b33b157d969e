using UnityEngine;

public class WorldBossLobbyGUI : WindowGUI
{
}
