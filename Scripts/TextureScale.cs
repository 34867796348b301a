// The game's TextureScale: resizes a texture in place, each new pixel blended from the four nearest old ones.
using UnityEngine;

public static class TextureScale {

	/// <summary>
	/// The old pixels are read before Resize, because the texture's contents are not kept once it
	/// is resized.
	/// </summary>
	public static void Bilinear(Texture2D p_tex, int p_width, int p_height) {
		int old_w = p_tex.width;
		int old_h = p_tex.height;
		Color[] old_pixels = p_tex.GetPixels();
		Color[] new_pixels = new Color[p_width * p_height];

		// If the old texture is empty, new_pixels keeps its default all-zero colours.
		if (old_w > 0 && old_h > 0) {
			for (int y = 0; y < p_height; y++) {
				// the new pixel's centre in old pixel coordinates
				float sy = Mathf.Clamp((y + 0.5f) * old_h / p_height - 0.5f, 0f, old_h - 1);
				// With old_h 4 and p_height 8, y 3 gives sy 1.25, so y0 is 1 and ty is 0.25. The
				// clamp keeps edge rows at or above 0.
				int y0 = (int)sy;
				// On the last old row, y1 equals y0, so the index stays in range.
				int y1 = Mathf.Min(y0 + 1, old_h - 1);
				float ty = sy - y0;
				for (int x = 0; x < p_width; x++) {
					float sx = Mathf.Clamp((x + 0.5f) * old_w / p_width - 0.5f, 0f, old_w - 1);
					int x0 = (int)sx;
					int x1 = Mathf.Min(x0 + 1, old_w - 1);
					float tx = sx - x0;

					Color bottom = lerp(old_pixels[y0 * old_w + x0], old_pixels[y0 * old_w + x1], tx);
					Color top = lerp(old_pixels[y1 * old_w + x0], old_pixels[y1 * old_w + x1], tx);
					new_pixels[y * p_width + x] = lerp(bottom, top, ty);
				}
			}
		}

		p_tex.Resize(p_width, p_height);
		p_tex.SetPixels(new_pixels);
		p_tex.Apply();
	}

	private static Color lerp(Color p_a, Color p_b, float p_t) {
		return new Color(p_a.r + (p_b.r - p_a.r) * p_t, p_a.g + (p_b.g - p_a.g) * p_t,
			p_a.b + (p_b.b - p_a.b) * p_t, p_a.a + (p_b.a - p_a.a) * p_t);
	}
}
