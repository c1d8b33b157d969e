using UnityEngine;

public class AttendanceMissionPopupGUI : WindowGUI
{
}
