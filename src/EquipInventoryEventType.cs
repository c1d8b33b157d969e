/// <summary>
/// Event kinds for the equipment inventory, numbered 0 to 24, covering upgrade, smelt, alchemy,
/// disassembly, divert and transcend steps, plus opening and closing of popups and message boxes.
/// </summary>
public enum EquipInventoryEventType
{
	Upgrade,
	Smelt,
	OptionChange,
	SetEquipment,
	CancelAlchemyEquip,
	EquipmentSell,
	InventoryExtend,
	SmeltMaterialMix,
	SmeltMaterialDismantle,
	DisAssembly,
	DisAssemblyLock,
	InitAlchemy,
	StartAlchemy,
	CloseDisassemblyResult,
	Divert,
	CompleteDivertDetail,
	CompleteDivertDirection,
	OpenDivert,
	OpenMessageBox,
	CloseMessageBox,
	OpenTranscendPopup,
	CloseTranscendPopup,
	CompleteTranscend,
	ChoiceTranscendItem,
	HeroButtonExpanded
}
