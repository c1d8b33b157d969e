// Stand-in for the UnityEngine.Events namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.Events
{
	internal static class NamespaceMarker
	{
	}
}
