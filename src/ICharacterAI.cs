/// <summary>
/// The AI that plays a character's turn.
/// </summary>
public interface ICharacterAI : IDataContainer
{
	AIStateMode aistatemode { get; set; }
}
