// Stand-in of the Unity engine: UnityEngine.RenderSettings, LightProbes, ParticleSystem and Sprite (plain holders, nothing is drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		static RenderSettings() { Host.Resetting += () => fog = false; }

		public static bool fog { get; set; }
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
