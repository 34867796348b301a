using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

namespace Flexi.Tests
{
    public class J18_Multiplayer : GameTest
    {
        // A dedicated server booted from the command line in a second process of the start (-nog takes no value, so
        // -port after it is still read); this process joins it through multiplayer_menu, gets the map and the player
        // list with its name and team, gets the map's blocks, chats, and leaves.
        [Fact]
        public void J18_ClientJoinsDedicatedServerOverLoopback()
        {
            int port = FreePort();
            ConcurrentQueue<string> serverLog = new ConcurrentQueue<string>();
            using (Process server = StartServer(serverLog, "menu_dedicated_server", "--frames", "10000000", "-nog", "-port", port.ToString(), "-maxp", "4"))
            {
                try
                {
                    Assert.True(WaitFor(() => serverLog.Contains("NetworkServer listens on 127.0.0.1:" + port), 20000), "server did not listen");

                    Example.Scenes.Install();
                    FlexiDataManager.write_data("PlayerName", "Joiner");
                    Host.LoadScene("multiplayer_menu");
                    FlexiMultiPlayerUtil.joinPort = port;
                    MyWorld.flds = null;
                    Example.Scenes.Click("MenuController.button_join");

                    // The client sends its name only once the map's basic info has come; the server answers with the
                    // player list entry and the team.
                    Assert.True(WaitFor(() => { Host.Step(1); FPSPlayerNodeFm me = FlexiMineController.SP != null ? FPSPlayerNodeFm.get_local_entry() : null; return me != null && me.team_id > 0; }, 30000), "no player list entry from the server");
                    Assert.Equal("flexitest", Application.loadedLevelName);
                    Assert.True(FlexiNetworkManager.is_client());
                    // the map's size from the server (a client makes no world of its own)
                    Assert.NotNull(MyWorld.flds);
                    Assert.Equal(MyWorld.CHUNKMAX * MyWorld.CHUNKVMAX * MyWorld.CHUNKMAX, MyWorld.flds[0, 0].chunks.Length);
                    // and its blocks: every chunk is synced, unchanged ones from the client's own copy of the stage's map
                    Assert.True(WaitFor(() => { Host.Step(1); return MyWorld.flds[0, 0].chunks.All(c => c.network_stats == 2); }, 20000), "the chunks were not synced");
                    Assert.Contains(MyWorld.flds[0, 0].blocks, b => b != 0);
                    FPSPlayerNodeFm self = FPSPlayerNodeFm.get_local_entry();
                    Assert.Equal("Joiner", self.playerName);
                    Assert.True(FlexiNetworkManager.is_self_conn_id_synced);
                    Assert.Equal(1, self.team_id);

                    // Chat as a player does (B opens the input, Return ends the edit); the server relays it (219 in,
                    // 220 out) to the other players, here a second plain connection standing for one.
                    string heard = null;
                    NetworkClient other = new NetworkClient();
                    other.RegisterHandler(220, m => heard = m.ReadMessage<FlexiRemoteMsg.ChatMesMsg>().message);
                    other.Connect("127.0.0.1", port);
                    Assert.True(WaitFor(() => { Host.Step(1); return serverLog.Count(l => l == "OnServerConnect") == 2; }, 20000), "no second connection");
                    Tap(KeyCode.B);
                    FlexiChatManager.SP.input_comp.text = "hello server";
                    Tap(KeyCode.Return);
                    Assert.True(WaitFor(() => { Host.Step(1); return heard != null; }, 20000), "the server did not relay the chat");
                    Assert.Equal("hello server", heard);

                    other.Shutdown();
                    FlexiNetworkManager.shutdown_network();
                    Host.Step(2);
                    Assert.True(WaitFor(() => serverLog.Count(l => l == "OnPlayerDisconnected called!!!") == 2, 20000), "the server did not see the clients leave");
                }
                finally
                {
                    if (!server.HasExited) server.Kill(true);
                    server.WaitForExit(5000);
                }
            }
        }
    }
}
