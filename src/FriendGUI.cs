using UnityEngine;

public class FriendGUI : WindowGUI
{
}
