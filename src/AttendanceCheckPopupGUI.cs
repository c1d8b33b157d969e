using UnityEngine;

public class AttendanceCheckPopupGUI : WindowGUI
{
}
