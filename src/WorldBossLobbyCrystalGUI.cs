using UnityEngine;

public class WorldBossLobbyCrystalGUI : WindowGUI
{
}
