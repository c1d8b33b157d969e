/// <summary>
/// Gene culture content of the laboratory; the laboratory window indexes its widget arrays by the value.
/// </summary>
public enum GeneCultureType
{
	Gene,
}
