/// <summary>
/// A character's table data, shared by the creature, monster (npc) and map object containers.
/// </summary>
public interface ICharDataContainer : IDataContainer
{
}
