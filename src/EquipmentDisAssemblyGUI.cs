using UnityEngine;

/// <summary>
/// The equipment disassembly window. Touches stay blocked while the alchemy window plays its new
/// alchemy effect; the effect's end frees them.
/// </summary>
public class EquipmentDisAssemblyGUI : WindowGUI
{
	public void EndAssemblyDirection()
	{
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
	}
}
