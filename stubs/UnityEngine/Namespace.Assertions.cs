// Stand-in for the UnityEngine.Assertions namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.Assertions
{
	internal static class NamespaceMarker
	{
	}
}
