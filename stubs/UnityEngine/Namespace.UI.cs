// Stand-in for the UnityEngine.UI namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.UI
{
	internal static class NamespaceMarker
	{
	}
}
