using UnityEngine;

public class SubScenarioMenuGUI : WindowGUI
{
}
