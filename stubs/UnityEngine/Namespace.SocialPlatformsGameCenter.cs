// Stand-in for the UnityEngine.SocialPlatforms.GameCenter namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class NamespaceMarker
	{
	}
}
