/// <summary>
/// Whether a gene can be picked for culture.
/// </summary>
public enum GeneCultureSelectType
{
	None,
	Selectable,
}
