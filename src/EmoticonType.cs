/// <summary>
/// Twelve emoticon kinds take values 0 to 11, and None follows at 12.
/// </summary>
public enum EmoticonType
{
	Happy,
	Angry,
	Gloomy,
	Nonsense,
	Bling,
	Surprise,
	Question,
	Annoy,
	Ellipsis,
	Enjoy,
	Fear,
	Heart,
	None
}
