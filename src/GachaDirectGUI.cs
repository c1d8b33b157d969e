using UnityEngine;

public class GachaDirectGUI : WindowGUI
{
}
