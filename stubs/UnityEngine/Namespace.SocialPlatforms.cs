// Stand-in for the UnityEngine.SocialPlatforms namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.SocialPlatforms
{
	internal static class NamespaceMarker
	{
	}
}
