using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class Rules_DedicatedServer : GameTest
    {
        // hf_dedicated_server reads its options in any order, each value right after its option (-nog has none; it
        // stands last, as the start takes every other dash word for an option with a value):
        // the server listens on -port, is named -name, takes -maxp players (one here: a second is refused) and
        // plays map -mapi (2 is base_ROCK) with rule -rule (3, team deathmatch: a PvP round that first waits).
        [Fact]
        public void DedicatedServer_OptionsReachTheServer()
        {
            int port = FreePort();
            ConcurrentQueue<string> log = new ConcurrentQueue<string>();
            using (Process server = StartServer(log, "menu_dedicated_server", "--frames", "100000",
                "-port", port.ToString(), "-name", "Alpha", "-maxp", "1", "-mapi", "2", "-rule", "3", "-nog"))
            {
                try
                {
                    Assert.True(WaitFor(() => log.Contains("start_pvp_waiting / ready_time 10"), 30000), "no PvP round waiting");
                    Assert.Contains("Starting dedicated server Alpha on port " + port, log);
                    Assert.Contains("NetworkServer listens on 127.0.0.1:" + port, log);
                    Assert.Contains("base_ROCK.fm", log);

                    using (TcpClient first = new TcpClient())
                    using (TcpClient second = new TcpClient())
                    {
                        first.Connect(IPAddress.Loopback, port);
                        Assert.True(WaitFor(() => log.Contains("OnServerConnect"), 30000), "the first player was not taken");
                        second.Connect(IPAddress.Loopback, port);
                        Assert.True(WaitFor(() => log.Contains("NetworkServer: connection refused, 1 of 1 connections in use"), 30000), "the second player was not refused");
                    }
                }
                finally
                {
                    if (!server.HasExited) server.Kill(true);
                }
            }
        }

        // A round ends when its last player leaves; the server shows its result, then plays its next round, with
        // -mrot True on the next map (base_ROCK, then base_AMBUSH), and lists its room again with that map.
        [Fact]
        public void DedicatedServer_NextRoundOnTheNextMap()
        {
            int port = FreePort();
            ConcurrentQueue<string> log = new ConcurrentQueue<string>();
            using (Process server = StartServer(log, "menu_dedicated_server", "--frames", "100000", "-port", port.ToString(), "-name", "Alpha", "-mapi", "2", "-rule", "1", "-mrot", "True", "-nog"))
            {
                try
                {
                    Assert.True(WaitFor(() => log.Contains("NetworkServer listens on 127.0.0.1:" + port), 30000), "server did not listen");
                    Example.Scenes.Install();
                    Host.LoadScene("multiplayer_menu");
                    FlexiMultiPlayerUtil.joinPort = port;
                    Example.Scenes.Click("MenuController.button_join");
                    Assert.True(WaitFor(() => { Host.Step(1); return FlexiMineController.SP != null && FPSPlayerNodeFm.get_local_entry() != null && FlexiGameController.SP.ready_button_obj.activeSelf; }, 30000), "no player list entry");
                    Tap(KeyCode.G);
                    Assert.True(WaitFor(() => { Host.Step(1); return log.Contains("rpc_ready_time end / ready_time 0"); }, 30000), "the round did not start");
                    FlexiNetworkManager.shutdown_network();
                    Host.Step(1);

                    Assert.True(WaitFor(() => log.Contains("base_AMBUSH.fm"), 40000), "no next round");
                    Assert.Equal(1, log.Count(l => l == "[GameOver] rpc_game_over"));
                    Assert.Equal(2, log.Count(l => l == "NetworkServer listens on 127.0.0.1:" + port));
                    Host.LoadScene("multiplayer_menu");
                    EntryMultiplayServer row = null;
                    Assert.True(WaitFor(() => { Example.Scenes.Click("MenuController.button_refresh"); Host.Step(2); row = GameObject.Find("MenuController/server_list").GetComponentsInChildren<EntryMultiplayServer>().SingleOrDefault(r => (ulong)r.host_data.networkId == (ulong)port); return row != null; }, 20000), "the room is not listed");
                    Assert.Equal("1#3#1#1@Alpha", row.host_data.name);
                }
                finally
                {
                    if (!server.HasExited) server.Kill(true);
                }
            }
        }
    }
}
