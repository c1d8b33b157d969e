using UnityEngine;

public class SweepPlayRewardGUI : WindowGUI
{
}
