using UnityEngine;

public class ExpeditionRewardGUI : WindowGUI
{
}
