/// <summary>
/// Language table sections.
/// </summary>
public enum LanguageCode
{
	CHARACTER,
}
