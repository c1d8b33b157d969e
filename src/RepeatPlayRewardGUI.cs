using UnityEngine;

public class RepeatPlayRewardGUI : WindowGUI
{
}
