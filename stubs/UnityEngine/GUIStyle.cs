// Stand-in for UnityEngine's GUIStyle: the look of an IMGUI element; only its font size is kept (written from the game's calls).
namespace UnityEngine
{
	public class GUIStyle
	{
		/// <summary>0 means the font's own size.</summary>
		public int fontSize { get; set; }
	}
}
