using UnityEngine;

public class CoopPlayDirectionGUI : WindowGUI
{
}
