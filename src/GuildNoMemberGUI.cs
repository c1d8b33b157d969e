using UnityEngine;

public class GuildNoMemberGUI : WindowGUI
{
}
