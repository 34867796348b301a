using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

namespace Flexi.Tests
{
    public class Rules_ControlPoint : GameTest
    {
        // Area control on a host, the round running. Progress moves 10 per second per extra player of the leading
        // team (team 1 up, team 2 down, within -100..100) and stands still while the counts are equal. A team
        // captures at its end of the range; a held point turns neutral once progress crosses zero. Each capture and
        // each neutralizing gives the acting team 10.
        [Fact]
        public void ControlPoint_CapturedAtFullProgressNeutralizedPastZero()
        {
            try
            {
                Rules_TeamBalance.HostGame(FlexiGameMode.GAME_MODE_AREA_CONTROL);
                // the stage's map holds three CONTROL_POINT blocks: the server puts its points A, B and C there
                FlexiControlPoint[] points = GameObject.FindGameObjectsWithTag("control_point").Select(p => p.GetComponent<FlexiControlPoint>()).ToArray();
                Assert.Equal(new[] { 1, 2, 3 }, points.Select(p => p.get_cp_id()).OrderBy(i => i));
                FlexiControlPoint cp = points.Single(p => p.get_cp_id() == 1);
                FlexiGameController.SP.is_pvp_countdown_started = true;
                FlexiGameController.ready_time = 0f;
                FlexiScoreManager score = FlexiScoreManager.SP;

                // the players inside the point, as its trigger counts them on the server; 12 against none: 2 a frame
                cp.a_player_cnt = 12;
                Host.Step(25);
                Assert.Equal(0.5f, cp.get_current_progress_rate(), 2);
                Assert.Equal(-1, cp.control_team_id);
                Assert.Equal(1, cp.progress_team_id);
                Host.Step(26);
                Assert.Equal(1, cp.control_team_id);
                Assert.Equal(1, score.get_team_control_point_count(1));
                Assert.Equal(10, score.a_team_score);

                cp.a_player_cnt = 6;
                cp.b_player_cnt = 6;
                Host.Step(5);
                Assert.Equal(1f, cp.get_current_progress_rate(), 2);
                cp.a_player_cnt = 0;
                cp.b_player_cnt = 12;
                Host.Step(51);
                Assert.Equal(-1, cp.control_team_id);
                Assert.Equal(2, cp.progress_team_id);
                Assert.Equal(10, score.b_team_score);
                Host.Step(50);
                Assert.Equal(2, cp.control_team_id);
                Assert.Equal(1, score.get_team_control_point_count(2));
                Assert.Equal(0, score.get_team_control_point_count(1));
                Assert.Equal(20, score.b_team_score);
                Assert.Equal(10, score.a_team_score);
            }
            finally
            {
                Rules_TeamBalance.EndGame();
            }
        }

        // A player who stood in a point before the round started and leaves after it was never counted in, so he is
        // not counted out: the counts stay at zero.
        [Fact]
        public void ControlPoint_PlayerInsideAtRoundStartLeavesWithoutANegativeCount()
        {
            try
            {
                Rules_TeamBalance.HostGame(FlexiGameMode.GAME_MODE_AREA_CONTROL);
                FlexiControlPoint cp = GameObject.FindGameObjectsWithTag("control_point").Select(p => p.GetComponent<FlexiControlPoint>()).Single(p => p.get_cp_id() == 1);
                vp_FPSPlayer.SP.transform.position = cp.transform.position;
                Host.Step(2);
                FlexiGameController.SP.is_pvp_countdown_started = true;
                vp_FPSPlayer.SP.transform.position = cp.transform.position + new Vector3(10f, 0f, 0f);
                Host.Step(2);
                Assert.Equal(0, cp.a_player_cnt);
                Assert.Equal(0, cp.b_player_cnt);
            }
            finally
            {
                Rules_TeamBalance.EndGame();
            }
        }
    }
}
