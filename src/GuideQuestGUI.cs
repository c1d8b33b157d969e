using UnityEngine;

public class GuideQuestGUI : WindowGUI
{
}
