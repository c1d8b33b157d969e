using UnityEngine;

public class PresentationGUI : WindowGUI
{
}
