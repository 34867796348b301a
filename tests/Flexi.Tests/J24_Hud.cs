using System.Linq;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J24_Hud : GameSceneTest
    {
        // The HUD follows the match: its parts are hidden until the game shows them; the start message when it begins (for
        // three seconds), the radar signal of a zombie that appears near the player, the zombie's name tag and health on
        // its indicators, and the damage number of a hit.
        [Fact]
        public void J24_HudShowsStartRadarNameTagAndDamage()
        {
            StartGame();
            Host.Step(60);
            flexi_game_ui_cs ui = flexi_game_ui_cs.SP;
            Assert.All(new[] { ui.game_start_mes_obj, ui.progress_circle_obj, ui.map_loading_obj, FlexiBuffManager.SP.buff_objs[1].gameObject,
                MineGameController.SP.game_over_obj, FlexiDialogManager.SP.yes_no_dialog.gameObject, FlexiDialogManager.SP.yes_dialog.gameObject },
                part => Assert.False(part.activeSelf));
            Ready();
            Assert.True(ui.game_start_mes_obj.activeSelf);

            FlexiObjectSpawn.SP.spawn_zombie(0, 1, vp_FPSPlayer.SP.transform.position + new Vector3(3f, 0f, 0f));
            Host.Step(2);
            Assert.True(FlexiDetectionRadar.SP.center_signal.GetComponent<CanvasGroup>().alpha > 0.5f);

            GameObject zombie = GameObject.FindGameObjectWithTag("enemy");
            TargetIndicator[] tags = ObjectPoolService.Instance.GetComponentsInChildren<TargetIndicator>().Where(t => t.Target == zombie.transform).ToArray();
            Assert.NotEmpty(tags);
            Assert.All(tags, t => Assert.Equal("NORMAL Z", t.TextMesh.text));

            zombie.SendMessage("Damage", BulletMes.create_mes(FlexiNetworkManager.get_default_owner(), 102, 3f, zombie.transform.position, -1, zombie.transform.position));
            Host.Step(2);
            FlexiCharaController chara = zombie.GetComponent<FlexiCharaController>();
            TargetIndicatorMap map_tag = tags.OfType<TargetIndicatorMap>().Single();
            Assert.Equal(chara.hp / chara.max_hp, map_tag.HealthBarImage.fillAmount, 3);
            Assert.Contains(TargetService.Instance.damage_ind_parent.GetComponentsInChildren<DamageInd>(), d => d.damage_text.text == "3");
            Host.Step(180);
            Assert.False(ui.game_start_mes_obj.activeSelf);

            // turned to face +X, a zombie 20 m ahead lights the mid ring's front sector
            Host.SetAxis("Mouse X", 18f);
            Host.Step(1);
            Host.SetAxis("Mouse X", 0f);
            Transform player = vp_FPSPlayer.SP.transform;
            FlexiObjectSpawn.SP.spawn_zombie(0, 1, player.position + player.forward * 20f);
            Host.Step(2);
            Assert.True(FlexiDetectionRadar.SP.mid_signals[0].GetComponent<CanvasGroup>().alpha > 0.5f);

            // a friendly's HUD marker hides its visible part; the pooled marker shows it again once the target turns hostile
            TargetService.Instance.Colors = new[] { new TargetService.TargetColor { Code = TargetCode.Friendly, Color = Color.green } };
            foreach (TargetIndicatorHud hud in ObjectPoolService.Instance.GetComponentsInChildren<TargetIndicatorHud>(true)) hud.VisibleVisual = new GameObject("visible");
            Target target = zombie.GetComponent<Target>();
            foreach (TargetCode code in new[] { TargetCode.Friendly, TargetCode.Hostile })
            {
                target.clear_indicators();
                target.Code = code;
                target.OnEnable();
                Host.Step(1);
                TargetIndicatorHud marker = ObjectPoolService.Instance.GetComponentsInChildren<TargetIndicatorHud>().Single(t => t.Target == zombie.transform);
                Assert.Equal(code == TargetCode.Hostile, marker.VisibleVisual != null && marker.VisibleVisual.activeSelf);
            }
        }
    }
}
