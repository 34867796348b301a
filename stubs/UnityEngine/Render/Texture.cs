// Stand-in of the Unity engine: UnityEngine.Texture, TextureFormat and FilterMode (plain holders, nothing is drawn).
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5,
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public class Texture : Object
	{
		// Kept only; there is no sampler.
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}
}
