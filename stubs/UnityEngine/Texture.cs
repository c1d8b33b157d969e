// Stand-in for UnityEngine's Texture: an image a material or widget shows, by its size (written from the game's calls).
namespace UnityEngine
{
	public class Texture : Object
	{
		[SerializeField] private int m_Width;
		[SerializeField] private int m_Height;

		public int width
		{
			get { return m_Width; }
			protected set { m_Width = value; }
		}

		public int height
		{
			get { return m_Height; }
			protected set { m_Height = value; }
		}
	}
}
