// Stand-in for the Unity engine's Texture2D (UnityEngine), for running the game's scripts without Unity.
// Pixels are not kept; LoadImage reads the width from a PNG header.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
		}

		// PNG only: signature, then the IHDR chunk with big-endian width and height
		public bool LoadImage(byte[] data)
		{
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data == null || data.Length < 24)
				return false;
			for (int i = 0; i < sig.Length; i++)
				if (data[i] != sig[i])
					return false;
			width = ReadInt(data, 16);
			return true;
		}

		static int ReadInt(byte[] d, int at)
		{
			return (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3];
		}
	}
}
