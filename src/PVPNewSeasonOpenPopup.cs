using UnityEngine;

public class PVPNewSeasonOpenPopup : WindowGUI
{
}
