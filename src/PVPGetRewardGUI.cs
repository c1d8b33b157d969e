using UnityEngine;

public class PVPGetRewardGUI : WindowGUI
{
}
