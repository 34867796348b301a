using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J18_Rooms : GameTest
    {
        // Player A (a second process of the start, its name typed in menu_player_name) picks TEAM DEATHMATCH in menu_lobby's
        // form and CREATEs the room: its server is spawned as a third process (menu_dedicated_server with the form's
        // settings) and A joins it. Player B (this process) sees the room in multiplayer_menu's list with its map and mode,
        // joins it in that mode, and both players are listed with their names, each on a team; A lists the joiner too.
        [Fact]
        public void J18_CreateListAndJoinARoom()
        {
            ConcurrentQueue<string> log = new ConcurrentQueue<string>();
            // A types its name in menu_player_name, CREATEs the room in menu_lobby, then prints its player list each second
            string[] create = { "menu_player_name", "--click", "ugui_user_name_input.ActivateInputField", "--type", "Creator", "--click",
                "name_controller.set_name_and_go_next", "--frames", "60", "--click", "menu_controller.goto_menu_lobby", "--frames", "30",
                "--click", "create_room/general_grid/#1.push_up", "--click", "create_room/general_grid/#1.push_up", "--click", "create_room.exec_create_server" };
            string[] prints = Enumerable.Repeat(new[] { "--frames", "60", "--click", "GameController.print_player_stats" }, 120).SelectMany(x => x).ToArray();
            using (Process a = StartServer(log, create.Concat(prints).Concat(new[] { "--frames", "100000000" }).ToArray()))
            {
                try
                {
                    Assert.True(WaitFor(() => log.Contains("OnServerAddPlayer"), 60000), "A did not join its room");
                    string spawn = log.Single(l => l.StartsWith("Spawning the room's server:"));
                    Assert.Contains("menu_dedicated_server", spawn);
                    Assert.Contains("-name Dedicated Server -maxp 2 -mapi 0 -rule 3 -mrot True", spawn);
                    // the matchmaker knows a room by its server's port
                    ulong port = ulong.Parse(Regex.Match(spawn, @"-port (\d+)").Groups[1].Value);

                    Example.Scenes.Install();
                    FlexiDataManager.write_data("PlayerName", "Joiner");
                    Host.LoadScene("multiplayer_menu");
                    Host.Step(3);
                    EntryMultiplayServer row = GameObject.Find("MenuController/server_list").GetComponentsInChildren<EntryMultiplayServer>().Single(r => (ulong)r.host_data.networkId == port);
                    Assert.Equal("Dedicated Server", row.title_obj.text);
                    Assert.Equal("GARBAGE / TEAM DEATHMATCH", row.map_text.text);
                    Assert.Equal("D", row.dedicated_text.text);
                    Assert.Equal("1/2", row.players_text.text);
                    row.SendMessage("button_select");
                    Example.Scenes.Click("MenuController.button_join");

                    Assert.True(WaitFor(() => { Host.Step(1); return FlexiMineController.SP != null && FPSPlayerNodeFm.playerList.Count == 2 && FPSPlayerNodeFm.playerList.All(p => p.team_id > 0); }, 30000), "the players were not listed");
                    Assert.Equal(FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH, FlexiGameMode.current_rule_game_mode);
                    Assert.Equal(new[] { "Creator", "Joiner" }, FPSPlayerNodeFm.playerList.Select(p => p.playerName).OrderBy(n => n));
                    Assert.Equal(new[] { 1, 2 }, FPSPlayerNodeFm.playerList.Select(p => p.team_id).OrderBy(t => t));
                    Assert.True(WaitFor(() => log.Contains("Name : Joiner kills : 0 deaths : 0"), 10000), "A does not list the joiner");
                    FlexiNetworkManager.shutdown_network();
                }
                finally
                {
                    if (!a.HasExited) a.Kill(true);
                    a.WaitForExit(5000);
                }
            }
        }
    }
}
