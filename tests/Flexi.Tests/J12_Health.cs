using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J12_Health : GameSceneTest
    {
        // A zombie next to the player hits it: health drops by the zombie's attack and the health gauge follows; hurt,
        // the player walks into the cure zone ahead and is healed there. A hit of more than the health left kills the
        // player, which in a single-player stage is game over (the match result is stored and the title shown).
        [Fact]
        public void J12_DamageAndDeath()
        {
            StartGame();
            Host.Step(100);
            vp_FPSPlayer player = vp_FPSPlayer.SP;
            Ready();
            FlexiObjectSpawn.SP.spawn_zombie(0, 1, player.transform.position + new Vector3(1.2f, 0f, 0f));
            float before = player.m_Health;
            for (int i = 0; i < 600 && (float)player.m_Health >= before; i++) Host.Step(1);

            float health = player.m_Health;
            Assert.True(health < before, "the zombie hit the player");
            Image gauge = GameObject.Find("ugui_player_health").GetComponent<hf_player_health>().health_gauge;
            Assert.Equal(health / 100f, gauge.fillAmount, 3);
            Host.PressKey(KeyCode.W);
            Host.Step(8);
            Host.ReleaseKey(KeyCode.W);
            Host.Step(60);
            Assert.True(player.m_Health > health);

            player.gameObject.SendMessage("Damage", BulletMes.create_mes(-2, 0, 500f, player.transform.position, -2, player.transform.position));
            Host.Step(1);
            Assert.Equal(0f, (float)player.m_Health);
            Assert.True(player.Controller.is_dead);
            Assert.True(FlexiMineController.SP.is_game_over);
            Assert.True(MineGameController.is_game_over);
            Assert.Equal("GAME OVER", MineGameController.SP.game_over_label.text);
        }
    }
}
