// Stand-in for Vectrosity's namespace: the game's files import it but call none of its members,
// so only its line type stands here (written from the game's calls).
namespace Vectrosity
{
	public class VectorLine
	{
	}
}
