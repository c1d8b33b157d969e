using UnityEngine;

public class GuideQuestInfoGUI : WindowGUI
{
}
