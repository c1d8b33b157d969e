using UnityEngine;

public class EquipmentDivertCheckPopup : EquipmentComposeCheckLogicBase
{
}
