using UnityEngine;

public class ChattingPopupGUI : WindowGUI
{
}
