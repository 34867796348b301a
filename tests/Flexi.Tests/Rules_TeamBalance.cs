using System.Linq;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class Rules_TeamBalance : GameTest
    {
        // A game hosted from the multiplayer menu on a free loopback port, with the room's rule (the lobby's MODE).
        internal static void HostGame(int rule_mode)
        {
            Example.Scenes.Install();
            Host.LoadScene("multiplayer_menu");
            Host.Step(1);
            FlexiMultiPlayerUtil.hostPort = FreePort();
            Example.Scenes.Click("MenuController.button_host");
            FlexiGameMode.SetMultiplayerGameMode(false, rule_mode);
            Host.Step(10);
            Assert.True(FlexiNetworkManager.is_server());
            Assert.Equal("flexitest", Application.loadedLevelName);
        }

        // Stops the host and leaves the rule as a fresh start has it (PvE, local preset), for the tests that follow.
        internal static void EndGame()
        {
            FlexiNetworkManager.shutdown_network();
            Host.Step(1);
            FlexiMultiPlayerUtil.hostPort = 0;
            FlexiGameMode.SetMultiplayerGameMode(false, FlexiGameMode.GAME_MODE_PVE);
            FlexiGameMode.current_multi_mode = FlexiGameMode.LOCAL_PRESET;
        }

        static int[] Teams()
        {
            return FPSPlayerNodeFm.playerList.Select(p => p.team_id).ToArray();
        }

        // Team deathmatch on a host: each newcomer joins the smaller team (ties to team 1); when leavers make the
        // teams differ by two, the first player of the bigger team (here the host's own) moves to the other team.
        [Fact]
        public void TeamBalance_NewcomersFillSmallerTeamAndLeaversTriggerRebalance()
        {
            try
            {
                HostGame(FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH);
                FlexiMineController mine = FlexiMineController.SP;
                mine.TellOurName("A", 1);
                mine.TellOurName("B", 2);
                mine.TellOurName("C", 3);
                Assert.Equal(new[] { 1, 2, 1, 2 }, Teams());

                mine.OnPlayerDisconnected(1);
                Assert.Equal(new[] { 1, 1, 2 }, Teams());
                mine.OnPlayerDisconnected(3);
                Assert.Equal(new[] { 2, 1 }, Teams());
                Assert.Equal(2, vp_FPSPlayer.SP.get_team_id());
            }
            finally
            {
                EndGame();
            }
        }
    }
}
