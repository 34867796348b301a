// Stand-in of the Unity engine: UnityEngine.Texture2D (real 8-bit pixels, PNG through BigGustave; nothing is drawn).
using System;
using BigGustave;

namespace UnityEngine
{
	// Pixels are kept as 8 bits per channel, as the ARGB32 and RGB24 formats hold them; row 0 is the
	// bottom row, as in Unity. Coordinates out of range repeat (Unity's default wrap mode). A new
	// texture is black, transparent unless its format has no alpha.
	public sealed class Texture2D : Texture
	{
		int m_Width;
		int m_Height;
		TextureFormat m_Format;
		Color32[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			m_Format = format;
			Allocate(width, height);
		}

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }

		void Allocate(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new Color32[m_Width * m_Height];
			if (m_Format == TextureFormat.RGB24)
				for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i].a = 255;
		}

		int Index(int x, int y)
		{
			x %= m_Width;
			if (x < 0) x += m_Width;
			y %= m_Height;
			if (y < 0) y += m_Height;
			return y * m_Width + x;
		}

		Color32 Store(Color32 c)
		{
			if (m_Format == TextureFormat.RGB24) c.a = 255;
			return c;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels.Length == 0) return Color.clear;
			return m_Pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_Pixels.Length == 0) return;
			m_Pixels[Index(x, y)] = Store(color);
		}

		public Color[] GetPixels()
		{
			Color[] result = new Color[m_Pixels.Length];
			for (int i = 0; i < result.Length; i++) result[i] = m_Pixels[i];
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != m_Pixels.Length)
			{
				Debug.LogError("SetPixels: the array must hold width * height colors.");
				return;
			}
			for (int i = 0; i < colors.Length; i++) m_Pixels[i] = Store(colors[i]);
		}

		// The pixels above are already what GetPixel reads; there is no GPU copy to upload.
		public void Apply() { }

		// As in Unity, the contents after a resize are undefined; here they are cleared.
		public bool Resize(int width, int height)
		{
			Allocate(width, height);
			return true;
		}

		// Reads the stand-in screen, which is blank (opaque black): there is no renderer.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			int w = (int)source.width, h = (int)source.height;
			for (int y = 0; y < h; y++)
			{
				int ty = destY + y;
				if (ty < 0 || ty >= m_Height) continue;
				for (int x = 0; x < w; x++)
				{
					int tx = destX + x;
					if (tx < 0 || tx >= m_Width) continue;
					m_Pixels[ty * m_Width + tx] = new Color32(0, 0, 0, 255);
				}
			}
		}

		// Always an 8-bit RGBA PNG (an RGB24 texture's alpha is 255): BigGustave 1.0.6 writes opaque
		// images as palettes that it cannot read back.
		public byte[] EncodeToPNG()
		{
			PngBuilder builder = PngBuilder.Create(m_Width, m_Height, true);
			for (int y = 0; y < m_Height; y++)
			{
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = m_Pixels[y * m_Width + x];
					// PNG rows run from the top.
					builder.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, m_Height - 1 - y);
				}
			}
			return builder.Save();
		}

		// Replaces size and pixels with the PNG's (format ARGB32, as in Unity); false (texture unchanged)
		// when the data is no PNG.
		public bool LoadImage(byte[] data) { return LoadImage(data, false); }

		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			if (data == null || data.Length == 0) return false;
			Png png;
			try
			{
				png = Png.Open(data, (IChunkVisitor)null);
			}
			catch (Exception)
			{
				return false;
			}
			m_Format = TextureFormat.ARGB32;
			Allocate(png.Width, png.Height);
			for (int y = 0; y < m_Height; y++)
			{
				for (int x = 0; x < m_Width; x++)
				{
					Pixel p = png.GetPixel(x, m_Height - 1 - y);
					m_Pixels[y * m_Width + x] = Store(new Color32(p.R, p.G, p.B, p.A));
				}
			}
			return true;
		}
	}
}
