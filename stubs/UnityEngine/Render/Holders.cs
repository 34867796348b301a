// Stand-in of the Unity engine: UnityEngine.RenderSettings, LightmapSettings, LightProbes, ParticleSystem and Sprite (plain holders, nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		static RenderSettings() { Host.Resetting += () => fog = false; }

		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightProbes lightProbes { get; set; }
		public static LightmapData[] lightmaps { get; set; }
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
		public Texture2D lightmapNear { get; set; }
	}

	public sealed class LightProbes : Object
	{
		internal LightProbes() { }
	}

	public sealed class ParticleSystem : Component
	{
	}

	public sealed class Sprite : Object
	{
		internal Sprite() { }
	}
}
