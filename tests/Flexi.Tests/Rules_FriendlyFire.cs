using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class Rules_FriendlyFire : GameTest
    {
        // The health the host's own player loses to one hit of 10 from the given shooter and team.
        static float Hit(int owner, int team)
        {
            float before = (float)vp_FPSPlayer.SP.m_Health;
            vp_FPSPlayer.SP.Damage(BulletMes.create_mes(owner, 0, 10f, Vector3.zero, team, Vector3.one));
            return before - (float)vp_FPSPlayer.SP.m_Health;
        }

        // The host is player 0 on team 1. In team deathmatch a teammate's shot (player 2, team 1) does no harm; an
        // enemy's (player 1, team 2), the player's own and a zombie's (-2) do. In deathmatch every shot does.
        [Fact]
        public void FriendlyFire_TeammateHarmlessInTeamModeButNotInDeathmatch()
        {
            try
            {
                Rules_TeamBalance.HostGame(FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH);
                Assert.Equal(1, vp_FPSPlayer.SP.get_team_id());

                Assert.Equal(0f, Hit(2, 1));
                Assert.True(Hit(1, 2) > 0f);
                Assert.True(Hit(0, 1) > 0f);
                Assert.True(Hit(-2, -2) > 0f);

                FlexiGameMode.SetMultiplayerGameMode(false, FlexiGameMode.GAME_MODE_DEATHMATCH);
                Assert.True(Hit(2, 1) > 0f);
            }
            finally
            {
                Rules_TeamBalance.EndGame();
            }
        }
    }
}
