using UnityEngine;

public class ChangeControllerGUI : WindowGUI
{
}
