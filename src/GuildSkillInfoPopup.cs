using UnityEngine;

public class GuildSkillInfoPopup : WindowGUI
{
}
