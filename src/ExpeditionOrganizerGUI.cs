using UnityEngine;

public class ExpeditionOrganizerGUI : WindowGUI
{
}
