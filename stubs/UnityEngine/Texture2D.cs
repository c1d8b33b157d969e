// Stand-in for UnityEngine's Texture2D: an image by its size. LoadImage takes the size from a PNG or JPEG header;
// the stand-in draws nothing, so it does not decode the pixels (written from the game's calls: images downloaded by WWW).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes a PNG or JPEG file's bytes; false (size unchanged) when they are neither.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data == null || !(ReadPngSize(data, out w, out h) || ReadJpegSize(data, out w, out h)))
				return false;
			width = w;
			height = h;
			return true;
		}

		// PNG: 8-byte signature, then the IHDR chunk with big-endian width and height at offsets 16 and 20.
		private static bool ReadPngSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G')
				return false;
			w = BigEndian(d, 16, 4);
			h = BigEndian(d, 20, 4);
			return true;
		}

		// JPEG: walk the marker segments to a start-of-frame (SOF0..SOF15 but DHT/JPG/DAC), which holds height then width.
		private static bool ReadJpegSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
				return false;
			int i = 2;
			while (i + 9 < d.Length && d[i] == 0xFF)
			{
				byte marker = d[i + 1];
				int length = BigEndian(d, i + 2, 2);
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = BigEndian(d, i + 5, 2);
					w = BigEndian(d, i + 7, 2);
					return true;
				}
				i += 2 + length;
			}
			return false;
		}

		private static int BigEndian(byte[] d, int at, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = (value << 8) | d[at + i];
			return value;
		}
	}
}
