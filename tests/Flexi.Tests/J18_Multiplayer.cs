using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using ChunkDamageMsg = FlexiRemoteMsg.ChunkDamageMsg;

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

        // The same join, then play: a server zombie shot on this client dies there and scores on the scoreboard (the
        // hits go to the server as Commands, its death comes back as a ClientRpc), a truck this client calls is
        // spawned by the server and boarded (Command, TargetRpc, ClientRpc) and driven; a block this client places goes
        // to another connection.
        [Fact]
        public void J18_ClientPlaysOnDedicatedServer()
        {
            int port = FreePort();
            ConcurrentQueue<string> serverLog = new ConcurrentQueue<string>();
            using (Process server = StartServer(serverLog, "menu_dedicated_server", "--frames", "10000000", "-port", port.ToString()))
            {
                try
                {
                    Assert.True(WaitFor(() => serverLog.Contains("NetworkServer listens on 127.0.0.1:" + port), 20000), "server did not listen");
                    Example.Scenes.Install();
                    Host.LoadScene("multiplayer_menu");
                    FlexiMultiPlayerUtil.joinPort = port;
                    // joining by address, the client plays the rule chosen in its menu: the server's
                    FlexiGameMode.current_rule_game_mode = FlexiGameMode.GAME_MODE_PVE;
                    Example.Scenes.Click("MenuController.button_join");
                    // the only player is ready (key G): the server ends the wait before the first wave
                    Assert.True(WaitFor(() => { Host.Step(1); return FlexiGameController.SP != null && FlexiGameController.SP.ready_button_obj.activeSelf; }, 30000), "no ready button");
                    Tap(KeyCode.G);
                    Assert.True(WaitFor(() => { Host.Step(1); return GameObject.FindGameObjectsWithTag("enemy").Length > 0; }, 30000), "no zombie from the server");
                    FlexiCharaController zombie = GameObject.FindGameObjectsWithTag("enemy")[0].GetComponent<FlexiCharaController>();
                    vp_FPSPlayer me = vp_FPSPlayer.SP;
                    Assert.True(ShootAt(zombie.transform, () => zombie.tag == "dead_player" && FPSPlayerNodeFm.get_local_entry().zombie_kills == 1), "the zombie did not die on the server");

                    for (int i = 0; i < 200 && !me.Controller.CharacterController.isGrounded; i++) Host.Step(1);
                    FlexiObjectSpawn.SP.spawn_titan(TitanController.TYPE_TRUCK, me.transform.position + new Vector3(1.5f, 0.2f, 0f));
                    Assert.True(WaitFor(() => { Host.Step(1); return me.selected_titan_obj != null; }, 20000), "no truck from the server");
                    Transform truck = me.selected_titan_obj.transform;
                    Host.PressKey(KeyCode.V);
                    Assert.True(WaitFor(() => { Host.Step(1); return me.is_riding_titan; }, 20000), "did not board");
                    Host.ReleaseKey(KeyCode.V);
                    Vector3 start = truck.position;
                    Host.PressKey(KeyCode.W);
                    Host.Step(60);
                    Host.ReleaseKey(KeyCode.W);
                    Assert.True(Vector3.Distance(start, truck.position) > 2f);
                    Tap(KeyCode.V);

                    ChunkDamageMsg placed = null;
                    NetworkClient other = new NetworkClient();
                    other.RegisterHandler(204, m => placed = m.ReadMessage<ChunkDamageMsg>());
                    other.Connect("127.0.0.1", port);
                    Assert.True(WaitFor(() => { Host.Step(1); return other.isConnected; }, 20000), "no second connection");

                    for (int i = 0; i < 200 && !me.Controller.CharacterController.isGrounded; i++) Host.Step(1);
                    Tap(KeyCode.Alpha1);
                    GameSceneTest.LookDownAndClick();
                    Assert.True(WaitFor(() => { Host.Step(1); return placed != null; }, 20000), "the block was not sent");
                    Assert.Equal(-5f, placed.dmg);
                    other.Shutdown();
                }
                finally
                {
                    if (!server.HasExited) server.Kill(true);
                    server.WaitForExit(5000);
                }
            }
        }

        // Deathmatch on a dedicated server with a second player, a process of the start that joins its room from the
        // list: this client kills the other's avatar where it stands; the kill feed shows here, and the kill and the
        // death on every player list (the server and the other print theirs, GameController.print_player_stats).
        [Fact]
        public void J18_ClientKillsAnotherInDeathmatch()
        {
            PlayPvp(FlexiGameMode.GAME_MODE_DEATHMATCH, (serverLog, otherLog) =>
            {
                vp_FPSPlayer me = vp_FPSPlayer.SP;
                OtherPlayerController avatar = ClientScene.objects.Values.Select(i => i.GetComponent<OtherPlayerController>()).First(a => a != null && a != me.self_mesh_comp);
                Assert.True(ShootAt(avatar.transform, () => FPSPlayerNodeFm.get_local_entry().kills == 1), "the other player did not die");
                Assert.Contains(FlexiScoreManager.SP.kill_log_comp.text_logs, l => l.text_comp.text.StartsWith("<color=lime>Joiner</color>") && l.text_comp.text.EndsWith("<color=red>Player</color>"));
                Assert.Equal(1, (int)FPSPlayerNodeFm.get_player_by_np(avatar.owner).deaths);
                Assert.True(FPSPlayerNodeFm.get_local_score() > 0);
                foreach (ConcurrentQueue<string> log in new[] { serverLog, otherLog })
                    Assert.True(WaitFor(() => log.Contains("Name : Joiner kills : 1 deaths : 0") && log.Contains("Name : Player kills : 0 deaths : 1"), 20000), "a player list did not show the kill");
            });
        }

        // Area control on a stage map (-mapi 0, its three CONTROL_POINT blocks) on a dedicated server: this client stands in
        // point B (its moves reach the server through its avatar) until its team captures it; the progress shows on
        // this client's copy and the capture on the other player's (a process of the start) and the server's counts, and
        // the team's score, once, on the scoreboard.
        [Fact]
        public void J18_ClientCapturesAControlPoint()
        {
            PlayPvp(FlexiGameMode.GAME_MODE_AREA_CONTROL, (serverLog, otherLog) =>
            {
                vp_FPSPlayer me = vp_FPSPlayer.SP;
                FlexiControlPoint cp = GameObject.FindGameObjectsWithTag("control_point").Select(p => p.GetComponent<FlexiControlPoint>()).Single(p => p.get_cp_id() == 2);
                int team = FPSPlayerNodeFm.get_my_team_id();
                Assert.True(WaitFor(() => { me.transform.position = cp.transform.position; Host.Step(1); return cp.control_progress != 0f; }, 20000), "no progress");
                Assert.Equal(team, cp.progress_team_id);
                Assert.Equal(-1, cp.control_team_id);
                Assert.True(WaitFor(() => { me.transform.position = cp.transform.position; Host.Step(1); return cp.control_team_id == team; }, 20000), "not captured");
                Assert.Equal(1f, cp.GetComponent<Target>().health, 2);
                string counts = team == 1 ? "refresh_control_point_count A : 1 B : 0" : "refresh_control_point_count A : 0 B : 1";
                foreach (ConcurrentQueue<string> log in new[] { serverLog, otherLog })
                    Assert.True(WaitFor(() => log.Contains(counts), 20000), "the capture did not show");
                UnityEngine.UI.Text mine = team == 1 ? ui_team_scores.SP.humans_score : ui_team_scores.SP.zombies_score;
                Assert.True(WaitFor(() => { Host.Step(1); return mine.text == "10"; }, 20000), "no team score");
                Host.Step(60);
                Assert.Equal(10, FlexiScoreManager.SP.all_team_score);
                // Standing in the point (its block in this player's body cell), a block placed at its feet is refused
                // and goes to no one; one placed beside the point goes to the others (a plain connection stands for one).
                ChunkDamageMsg placed = null;
                NetworkClient other = new NetworkClient();
                FlexiRemoteMsg.FirstSyncPlayerListMsg listed = null;
                other.RegisterHandler(204, m => placed = placed ?? m.ReadMessage<ChunkDamageMsg>());
                other.RegisterHandler(205, m => listed = m.ReadMessage<FlexiRemoteMsg.FirstSyncPlayerListMsg>());
                other.Connect("127.0.0.1", FlexiMultiPlayerUtil.joinPort);
                Assert.True(WaitFor(() => { Host.Step(1); return other.isConnected; }, 20000), "no second connection");
                // the server's own player list, which a player who joins later gets, holds the capture's 10 too
                other.Send(255, new FlexiRemoteMsg.RequestPlayerListMsg { networkPlayer = FlexiNetworkManager.get_default_owner() });
                Assert.True(WaitFor(() => { Host.Step(1); return listed != null; }, 20000), "no player list");
                Assert.Equal(10, listed.other_score);
                Tap(KeyCode.Alpha1);
                int held = (short)UserPlayer.local_player.weapon_slots_num[0];
                for (int i = 0; i < 200 && !me.Controller.CharacterController.isGrounded; i++) Host.Step(1);
                GameSceneTest.LookDownAndClick();
                Assert.Equal(held, (short)UserPlayer.local_player.weapon_slots_num[0]);
                me.transform.position = cp.transform.position + new Vector3(4f, 0f, 0f);
                Host.Step(60);
                GameSceneTest.LookDownAndClick();
                Assert.True(WaitFor(() => { Host.Step(1); return placed != null; }, 20000), "the block was not sent");
                Assert.Equal(cp.transform.position.x + 4f, placed.pos.x, 0);
                other.Shutdown();
            });
        }

        // A dedicated server of the rule on the first stage map and a second player that joins its room from the list
        // (both processes of the start, with a rooms folder of their own, printing their player lists every 5 s);
        // this client joins by address as "Joiner" and plays once the round has started.
        void PlayPvp(int rule, System.Action<ConcurrentQueue<string>, ConcurrentQueue<string>> play)
        {
            int port = FreePort();
            string[] prints = Enumerable.Repeat(new[] { "--frames", "300", "--click", "GameController.print_player_stats" }, 30).SelectMany(a => a).ToArray();
            ConcurrentQueue<string> serverLog = new ConcurrentQueue<string>(), otherLog = new ConcurrentQueue<string>();
            string tmp = System.Environment.GetEnvironmentVariable("TMPDIR");
            System.Environment.SetEnvironmentVariable("TMPDIR", root);
            Process server = StartServer(serverLog, new[] { "menu_dedicated_server", "-port", port.ToString(), "-rule", rule.ToString(), "-mapi", "0" }.Concat(prints).ToArray());
            Process other = null;
            try
            {
                Assert.True(WaitFor(() => serverLog.Contains("NetworkServer listens on 127.0.0.1:" + port), 20000), "server did not listen");
                other = StartServer(otherLog, new[] { "multiplayer_menu", "--frames", "5", "--click", "MenuController/server_list/#0.button_select", "--click", "MenuController.button_join" }.Concat(prints).ToArray());
                System.Environment.SetEnvironmentVariable("TMPDIR", tmp);
                Example.Scenes.Install();
                FlexiDataManager.write_data("PlayerName", "Joiner");
                Host.LoadScene("multiplayer_menu");
                FlexiMultiPlayerUtil.joinPort = port;
                FlexiGameMode.current_rule_game_mode = rule;
                Example.Scenes.Click("MenuController.button_join");
                Assert.True(WaitFor(() => { Host.Step(1); return FlexiGameController.SP != null && FlexiGameController.SP.is_pvp_countdown_started && FlexiGameController.ready_time <= 0f && FPSPlayerNodeFm.playerList.Count == 2; }, 60000), "the round did not start");
                play(serverLog, otherLog);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("TMPDIR", tmp);
                foreach (Process p in new[] { other, server })
                {
                    if (p == null) continue;
                    if (!p.HasExited) p.Kill(true);
                    p.WaitForExit(5000);
                    p.Dispose();
                }
                Rules_TeamBalance.EndGame();
            }
        }

        // This process hosts from multiplayer_menu as Nora; a process of the start types its name (Owen), joins the room
        // from the list and chats. The host lists Owen on team 1 (COOP) and on its scoreboard, says Owen joined, and
        // shows Owen's chat line.
        [Fact]
        public void J18_ClientJoinsAHost()
        {
            ConcurrentQueue<string> log = new ConcurrentQueue<string>();
            FlexiDataManager.write_data("PlayerName", "Nora");
            Rules_TeamBalance.HostGame(FlexiGameMode.GAME_MODE_PVE);
            using (Process joiner = StartServer(log, "menu_player_name", "--click", "ugui_user_name_input.ActivateInputField", "--type", "Owen",
                "--click", "name_controller.set_name_and_go_next", "--frames", "60", "--click", "menu_controller.goto_multiplayer_menu", "--frames", "30",
                "--click", "MenuController/server_list/#0.button_select", "--click", "MenuController.button_join", "--frames", "300",
                "--press", "B", "--frames", "2", "--type", "hello", "--press", "Return", "--frames", "100000"))
            {
                try
                {
                    string[] chat = null;
                    Assert.True(WaitFor(() =>
                    {
                        Host.Step(1);
                        chat = FlexiChatManager.SP.GetComponent<FlexiTextLogs>().text_logs.Select(l => l.text_comp.text).ToArray();
                        return chat.Contains("<color=lime>Owen</color> : hello");
                    }, 60000), "no chat line from the joiner");
                    Assert.Contains("<color=lime>Owen</color> joined the game", chat);
                    FPSPlayerNodeFm owen = FPSPlayerNodeFm.playerList.Single(p => p.networkPlayer != FlexiNetworkManager.get_default_owner());
                    Assert.Equal("Owen", owen.playerName);
                    Assert.Equal(1, owen.team_id);
                    Host.PressKey(KeyCode.Tab);
                    Host.Step(1);
                    Assert.Contains(FlexiScoreManager.SP.score_root_obj.GetComponentsInChildren<EntryResultOverview>(), r => r.name_obj.text == "Owen");
                    Host.ReleaseKey(KeyCode.Tab);
                }
                finally
                {
                    if (!joiner.HasExited) joiner.Kill(true);
                    joiner.WaitForExit(5000);
                    Rules_TeamBalance.EndGame();
                }
            }
        }

        // On a host a client's block change (sent as 203) shows in the host's own world too.
        [Fact]
        public void BlockRelay_HostAppliesAClientsPlacement()
        {
            try
            {
                Rules_TeamBalance.HostGame(FlexiGameMode.GAME_MODE_PVE);
                Assert.True(WaitFor(() => { Host.Step(1); return MyWorld.flds[0, 0].loaded; }, 20000), "no world");
                NetworkClient remote = new NetworkClient();
                remote.Connect("127.0.0.1", FlexiMultiPlayerUtil.hostPort);
                Assert.True(WaitFor(() => { Host.Step(1); return remote.isConnected; }, 20000), "no remote client");
                int top = 0;
                for (int y = 1; y < 30; y++) if (MyWorld.getBlock(20, y, 20) != 0) top = y;
                remote.Send(203, new ChunkDamageMsg { dmg = -5f, pos = new Vector3(19.5f, top, 19.5f) });
                Assert.True(WaitFor(() => { Host.Step(1); return MyWorld.getBlock(20, top + 1, 20) == 5; }, 20000), "the host did not show it");
                remote.Shutdown();
            }
            finally
            {
                Rules_TeamBalance.EndGame();
            }
        }
    }
}
