using UnityEngine;

public class RewardDetailPopup : WindowGUI
{
}
