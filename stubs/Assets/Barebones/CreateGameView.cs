// Stand-in of the Barebones MasterServer package: Barebones.MasterServer.CreateGameView (the create-room view). Barebones'
// master server is not rebuilt; this does what its spawner does: it starts the room's server as a process of the start in
// scene menu_dedicated_server, with the create-room form's settings (FlexiCreateRoomUI on the same object) as the
// dedicated server's arguments and a free port, and the creator joins it as a client once its room is listed (it
// listens). The server's input is this process's pipe: it ends when this process does. Not the package.
using System;
using System.Collections;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace Barebones.MasterServer
{
    public class CreateGameView : MonoBehaviour
    {
        // the room's server, held while this process runs (its input pipe keeps it running)
        static Process s_Spawned;

        public void OnCreateClick()
        {
            FlexiCreateRoomUI form = GetComponent<FlexiCreateRoomUI>();
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            // the start as this process runs it: its own executable, or dotnet with its assembly
            ProcessStartInfo info = new ProcessStartInfo(Environment.ProcessPath) { UseShellExecute = false, RedirectStandardInput = true };
            if (Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet") info.ArgumentList.Add(Assembly.GetEntryAssembly().Location);
            foreach (string arg in new[] { "menu_dedicated_server", "--frames", int.MaxValue.ToString(), "-bmStartSpawned", "-port", port.ToString(),
                "-name", form.text_name.stat, "-maxp", form.current_max_players.ToString(), "-mapi", FlexiMultiPlayerUtil.selected_map_index.ToString(),
                "-rule", FlexiGameMode.current_rule_game_mode.ToString(), "-mrot", MultiplayerMenuCs.is_rotate_map.ToString(), "-nog" })
            {
                info.ArgumentList.Add(arg);
            }
            // the server keeps its files apart from the creator's
            info.Environment["FLEXI_DATA_ROOT"] = Path.Combine(Host.DataRoot, "spawned_server");
            Debug.Log("Spawning the room's server: " + string.Join(" ", info.ArgumentList));
            s_Spawned = Process.Start(info);
            StartCoroutine(Join(port));
        }

        // Asks the matchmaker for the room every half second until it is listed, then joins it in the form's mode.
        IEnumerator Join(int port)
        {
            NetworkManager manager = NetworkManager.singleton;
            if (manager.matchMaker == null) manager.StartMatchMaker();
            MatchInfo room = null;
            while (room == null && !s_Spawned.HasExited)
            {
                yield return new WaitForSeconds(0.5f);
                bool answered = false;
                manager.matchMaker.JoinMatch((NetworkID)port, "", "", "", 0, 0, (success, extendedInfo, info) => { room = info; answered = true; });
                while (!answered) yield return null;
            }
            if (room == null)
            {
                Debug.LogError("The room's server ended");
                yield break;
            }
            FlexiGameMode.SetMultiplayerGameModeForClient(FlexiGameMode.current_rule_game_mode);
            manager.OnMatchJoined(true, "", room);
        }
    }
}
