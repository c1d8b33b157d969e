using UnityEngine;

public class CrystalSkillGUI : WindowGUI
{
}
