using UnityEngine;

public class PVPSubTabPage : WindowGUI
{
}
