using UnityEngine;

public class CharacterDetailPopupGUI : WindowGUI
{
}
