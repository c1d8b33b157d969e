using UnityEngine;

public class OptionCouponPopupGUI : WindowGUI
{
}
