using UnityEngine;

public class SelectEquipRewardPopupGUI : WindowGUI
{
}
