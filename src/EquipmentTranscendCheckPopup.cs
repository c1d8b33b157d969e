using UnityEngine;

public class EquipmentTranscendCheckPopup : EquipmentComposeCheckLogicBase
{
}
