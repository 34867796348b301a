// Stand-in of the Barebones MasterServer package: Barebones.MasterServer.CreateGameView (the create-room view). Barebones'
// master server, which would start a game server for the room, is not rebuilt: the room is kept in this process's
// matchmaker and this process hosts it (server and local client). Not the package.
using UnityEngine;
using UnityEngine.Networking;

namespace Barebones.MasterServer
{
    public class CreateGameView : MonoBehaviour
    {
        public string RoomName = "Room";
        public int MaxPlayers = 10;
        public string Password = "";

        public void OnCreateClick()
        {
            NetworkManager manager = NetworkManager.singleton;
            if (manager == null)
            {
                Debug.LogError("CreateGameView: no NetworkManager to host the room");
                return;
            }
            if (manager.matchMaker == null) manager.StartMatchMaker();
            manager.matchMaker.CreateMatch(RoomName, (uint)MaxPlayers, true, Password, "", "", 0, 0, manager.OnMatchCreate);
        }
    }
}
