using UnityEngine;

public class FriendRequestPopupGUI : WindowGUI
{
}
