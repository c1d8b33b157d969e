// Stand-in for HOTween's Sequence: the game only keeps one in a field to kill it, so it stands as
// the type HOTween.Kill accepts (written from the game's calls).
namespace Holoville.HOTween
{
	public class Sequence
	{
	}
}
