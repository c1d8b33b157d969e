using UnityEngine;

public class PVPGradeChangeInfoPopup : WindowGUI
{
}
