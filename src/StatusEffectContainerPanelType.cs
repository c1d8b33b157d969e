/// <summary>
/// Status effect panel kinds: None (value 0) or Buff (value 1).
/// </summary>
public enum StatusEffectContainerPanelType
{
	None,
	Buff
}
