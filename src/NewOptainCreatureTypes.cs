/// <summary>
/// SubScenario is 0, the default value, and HeroInventory is 1.
/// </summary>
public enum NewOptainCreatureTypes
{
	SubScenario = 0,
	HeroInventory
}
