/// <summary>
/// Byte-backed choice between no panel, a buff panel or a debuff panel.
/// </summary>
public enum EffectStringPanelType : byte
{
	None,
	Buff,
	Debuff
}
