using UnityEngine;

public class PayEventRewardGUI : WindowGUI
{
}
