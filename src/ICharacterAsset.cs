/// <summary>
/// A character's presence on the map: its tile, facing, template and HUD.
/// </summary>
public interface ICharacterAsset : IDataContainer
{
}
