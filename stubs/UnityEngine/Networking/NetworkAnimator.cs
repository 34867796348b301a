// Stand-in of the Unity engine: UnityEngine.Networking.NetworkAnimator. A plain component here (the game only looks it
// up to remove it); it syncs nothing. Not the engine.
namespace UnityEngine.Networking
{
    public class NetworkAnimator : NetworkBehaviour
    {
    }
}
