// Stand-in for UnityEngine's GUILayoutOption: one size limit handed to an IMGUI layout call (written from the game's calls).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal enum Type
		{
			MinWidth,
			MaxWidth
		}

		internal readonly Type type;
		internal readonly float value;

		internal GUILayoutOption(Type type, float value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
