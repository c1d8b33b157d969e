// Stand-in for UnityEngine's ParticleSystemRenderer: the Renderer (materials, queue) of a ParticleSystem (written from the game's calls).
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
	}
}
