using UnityEngine;

public class MileageRewardDetailPopup : WindowGUI
{
}
