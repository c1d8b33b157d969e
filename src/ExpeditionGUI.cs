using UnityEngine;

public class ExpeditionGUI : WindowGUI
{
}
