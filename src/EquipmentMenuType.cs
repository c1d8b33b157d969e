/// <summary>
/// Equipment menu modes numbered from Set at 0 through None at 6.
/// </summary>
public enum EquipmentMenuType
{
	Set,
	GradeUP,
	Smelt,
	OptionChange,
	DisAssembly,
	Transcend,
	None
}
