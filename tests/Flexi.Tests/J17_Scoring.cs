using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J17_Scoring : GameSceneTest
    {
        // A zombie killed by the player counts on the player's score line and the HUD shows the new score; holding Tab
        // shows the scoreboard with a header and the player's row (name and score).
        [Fact]
        public void J17_KillScoresAndScoreboard()
        {
            StartGame();
            Host.Step(60);
            Ready();
            FPSPlayerNodeFm me = FPSPlayerNodeFm.get_local_entry();
            Assert.Equal(0, me.calc_score());

            Vector3 at = vp_FPSPlayer.SP.transform.position + new Vector3(3f, 0f, 0f);
            FlexiObjectSpawn.SP.spawn_zombie(0, 1, at);
            Host.Step(1);
            GameObject zombie = GameObject.FindGameObjectWithTag("enemy");
            zombie.SendMessage("Damage", BulletMes.create_mes(FlexiNetworkManager.get_default_owner(), 102, 9999f, zombie.transform.position, -1, at));
            Host.Step(2);

            Assert.Equal(1, (int)me.zombie_kills);
            Assert.True(me.calc_score() > 0);
            Assert.Equal(me.calc_score().ToString(), FlexiScoreManager.SP.zombie_kills_label_comp.text);

            Host.PressKey(KeyCode.Tab);
            Host.Step(1);
            GameObject board = FlexiScoreManager.SP.score_root_obj;
            Assert.True(board.activeSelf);
            EntryResultOverview[] rows = board.GetComponentsInChildren<EntryResultOverview>();
            Assert.Equal(2, rows.Length);
            Assert.Equal("NAME", rows[0].name_obj.text);
            Assert.Equal(me.playerName, rows[1].name_obj.text);
            Assert.True(rows[1].bg_highlight_obj.activeSelf);
            Host.ReleaseKey(KeyCode.Tab);
            Host.Step(1);
            Assert.False(board.activeSelf);
        }
    }
}
