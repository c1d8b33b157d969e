// Stand-in for the UnityEngine.Serialization namespace: the game names it in a using line but uses none of its types, so it holds only this marker.
namespace UnityEngine.Serialization
{
	internal static class NamespaceMarker
	{
	}
}
