// Stand-in for the UnityEngine.EventSystems namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.EventSystems
{
	internal static class NamespaceMarker
	{
	}
}
