/// <summary>
/// Two compose check logics, where Divert is 0 and Transcend is 1.
/// </summary>
public enum EquipComposeCheckLogicType
{
	Divert,
	Transcend
}
