/// <summary>
/// A part that a Character holds in its containers (data, assets, AI, stats, skills, effects,
/// states).
/// </summary>
public interface IDataContainer : IBasicDataContainer
{
}
