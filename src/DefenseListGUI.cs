using UnityEngine;

public class DefenseListGUI : WindowGUI
{
}
