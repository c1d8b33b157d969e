// Stand-in for UnityEngine's GUILayout: the IMGUI layout options the game builds (written from the game's calls).
namespace UnityEngine
{
	public static class GUILayout
	{
		public static GUILayoutOption MinWidth(float minWidth)
		{
			return new GUILayoutOption(GUILayoutOption.Type.MinWidth, minWidth);
		}

		public static GUILayoutOption MaxWidth(float maxWidth)
		{
			return new GUILayoutOption(GUILayoutOption.Type.MaxWidth, maxWidth);
		}
	}
}
