// Stand-in for UnityEngine's Rect: a 2D rectangle by position and size (written from the game's calls).
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		/// <summary>Inclusive of the low edges, exclusive of the high ones, as Unity's.</summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
