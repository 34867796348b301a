// Stand-in of the Barebones MasterServer package: Barebones.MasterServer.EventfulNetworkManager (a UNet NetworkManager;
// the game's FlexiNetworkManager extends it). Not the package.
using UnityEngine.Networking;

namespace Barebones.MasterServer
{
    public class EventfulNetworkManager : NetworkManager
    {
        // Spawns nothing: FlexiNetworkManager.OnServerAddPlayer calls this, then spawns the player itself.
        public override void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
        }
    }
}
