// Stand-in of the Unity engine: the UnityEngine.SocialPlatforms namespace, which the game names in a using but calls nothing of. Not the engine.
namespace UnityEngine.SocialPlatforms
{
	// One type, so the namespace exists in the stand-in's assembly.
	public interface ILocalUser { }
}
