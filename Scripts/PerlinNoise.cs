// The game's PerlinNoise: gradient noise for terrain generation, repeatable per seed.
using UnityEngine;

/// <summary>
/// Gradient (Perlin) noise. The lattice is shuffled from the seed, so one seed always gives the
/// same values. A single octave lies in about -1..1, so a fractal sum with amplitude amp lies in
/// about -amp..amp.
/// </summary>
public class PerlinNoise
{
	// The shuffled numbers 0 to 255, written twice so that index + 1 never needs wrapping.
	private int[] perm = new int[512];

	public PerlinNoise(int p_seed)
	{
		System.Random rnd = new System.Random(p_seed);
		for (int i = 0; i < 256; i++) {
			perm[i] = i;
		}
		for (int i = 255; i > 0; i--) {
			int j = rnd.Next(i + 1);
			int tmp = perm[i];
			perm[i] = perm[j];
			perm[j] = tmp;
		}
		for (int i = 0; i < 256; i++) {
			perm[256 + i] = perm[i];
		}
	}

	/// <summary>
	/// Sum of octNum octaves. Octave 0 has wavelength frq and amplitude amp; each next octave
	/// halves both.
	/// </summary>
	public float FractalNoise2D(float x, float y, int octNum, float frq, float amp)
	{
		float gain = 1f;
		float sum = 0f;
		for (int i = 0; i < octNum; i++) {
			sum += noise_2d(x * gain / frq, y * gain / frq) * amp / gain;
			gain *= 2f;
		}
		return sum;
	}

	public float FractalNoise3D(float x, float y, float z, int octNum, float frq, float amp)
	{
		float gain = 1f;
		float sum = 0f;
		for (int i = 0; i < octNum; i++) {
			sum += noise_3d(x * gain / frq, y * gain / frq, z * gain / frq) * amp / gain;
			gain *= 2f;
		}
		return sum;
	}

	private float noise_2d(float x, float y)
	{
		int xi = Mathf.FloorToInt(x);
		int yi = Mathf.FloorToInt(y);
		float xf = x - xi;
		float yf = y - yi;
		xi &= 255;
		yi &= 255;
		float u = fade(xf);
		float v = fade(yf);
		int a = perm[xi] + yi;
		int b = perm[xi + 1] + yi;
		float x1 = lerp(grad_2d(perm[a], xf, yf), grad_2d(perm[b], xf - 1f, yf), u);
		float x2 = lerp(grad_2d(perm[a + 1], xf, yf - 1f), grad_2d(perm[b + 1], xf - 1f, yf - 1f), u);
		return lerp(x1, x2, v);
	}

	private float noise_3d(float x, float y, float z)
	{
		int xi = Mathf.FloorToInt(x);
		int yi = Mathf.FloorToInt(y);
		int zi = Mathf.FloorToInt(z);
		float xf = x - xi;
		float yf = y - yi;
		float zf = z - zi;
		xi &= 255;
		yi &= 255;
		zi &= 255;
		float u = fade(xf);
		float v = fade(yf);
		float w = fade(zf);
		int a = perm[xi] + yi;
		int aa = perm[a] + zi;
		int ab = perm[a + 1] + zi;
		int b = perm[xi + 1] + yi;
		int ba = perm[b] + zi;
		int bb = perm[b + 1] + zi;
		float y1 = lerp(lerp(grad_3d(perm[aa], xf, yf, zf), grad_3d(perm[ba], xf - 1f, yf, zf), u),
			lerp(grad_3d(perm[ab], xf, yf - 1f, zf), grad_3d(perm[bb], xf - 1f, yf - 1f, zf), u), v);
		float y2 = lerp(lerp(grad_3d(perm[aa + 1], xf, yf, zf - 1f), grad_3d(perm[ba + 1], xf - 1f, yf, zf - 1f), u),
			lerp(grad_3d(perm[ab + 1], xf, yf - 1f, zf - 1f), grad_3d(perm[bb + 1], xf - 1f, yf - 1f, zf - 1f), u), v);
		return lerp(y1, y2, w);
	}

	// Smooth step 6t^5 - 15t^4 + 10t^3: flat at both ends, so cells join without creases.
	private static float fade(float t)
	{
		return t * t * t * (t * (t * 6f - 15f) + 10f);
	}

	private static float lerp(float a, float b, float t)
	{
		return a + t * (b - a);
	}

	// One of eight directions: the four diagonals and the four axes.
	private static float grad_2d(int h, float x, float y)
	{
		switch (h & 7) {
		case 0: return x + y;
		case 1: return -x + y;
		case 2: return x - y;
		case 3: return -x - y;
		case 4: return x;
		case 5: return -x;
		case 6: return y;
		default: return -y;
		}
	}

	// One of the twelve cube-edge directions; the last four repeat some of them.
	private static float grad_3d(int h, float x, float y, float z)
	{
		switch (h & 15) {
		case 0: return x + y;
		case 1: return -x + y;
		case 2: return x - y;
		case 3: return -x - y;
		case 4: return x + z;
		case 5: return -x + z;
		case 6: return x - z;
		case 7: return -x - z;
		case 8: return y + z;
		case 9: return -y + z;
		case 10: return y - z;
		case 11: return -y - z;
		case 12: return x + y;
		case 13: return -y + z;
		case 14: return -x + y;
		default: return -y - z;
		}
	}
}
