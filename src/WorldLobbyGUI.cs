using UnityEngine;

public class WorldLobbyGUI : WindowGUI
{
}
