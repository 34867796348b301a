/*
 * Two play scenarios check explosions and the debris they leave, using the shared GameSceneTest
 * helpers for starting, readying and key taps. The first shoots down a spawned drop ship with held
 * fire, then fires the slot-5 weapon downward and counts air cells in a floor window around the
 * impact. The second saves a map holding a TNT generator, replays it from the file menu, and times
 * the drum's appearance by checking for it before and after a step window. The drum is then shot
 * and the same window is measured again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J14_Explosives : GameSceneTest
    {
        // SMG fire at the enemy airship (a block vehicle) brings it down. The RPG's rocket flies from the player to the floor ahead and explodes: the blocks around the impact break
        // and a zombie standing there takes the blast's damage.
        [Fact]
        public void J14_RocketExplosionBreaksBlocksAndHurtsZombie()
        {
            StartGame();
            Host.Step(100);
            float yaw = vp_FPSPlayer.SP.transform.eulerAngles.y;
            FlexiBlockDropShip ship = FlexiObjectSpawn.spawn_enemy_drop_ship(FlexiObjectSpawn.game_level + 30).GetComponent<FlexiBlockDropShip>();
            Tap(KeyCode.Alpha3);
            Host.PressKey(KeyCode.Mouse0);
            // The aim is recomputed every step because the ship moves. Mouse0 stays held
            // throughout, and R is tapped whenever the magazine is empty. The loop gives up after
            // 1500 steps if the ship is still alive.
            for (int i = 0; i < 1500 && !ship.is_dead; i++)
            {
                Quaternion aim = Quaternion.LookRotation(ship.transform.position - vp_FPSCamera.SP.transform.position);
                vp_FPSCamera.SP.SetAngle(aim.eulerAngles.y, aim.eulerAngles.x);
                Host.Step(1);
                if (vp_FPSPlayer.SP.CurrentShooter.AmmoCount == 0) Tap(KeyCode.R);
            }
            Host.ReleaseKey(KeyCode.Mouse0);
            Assert.True(ship.is_dead, "the airship was shot down");

            // This restores the yaw saved before the fight with zero pitch, so the downward Mouse
            // Y nudge below starts from a known heading.
            vp_FPSCamera.SP.SetAngle(yaw, 0f);
            Ready();
            vp_FPSPlayer.SP.transform.position = new Vector3(24.5f, 2.1f, 24.5f);
            Host.SetAxis("Mouse Y", -9f);
            Host.Step(1);
            Host.SetAxis("Mouse Y", 0f);
            // The zombie stands 3 units further along z than the player, inside the floor window
            // scanned below.
            FlexiObjectSpawn.SP.spawn_zombie(0, 1, new Vector3(24.5f, 2.1f, 27.5f));
            FlexiCharaController zombie = GameObject.FindGameObjectWithTag("enemy").GetComponent<FlexiCharaController>();
            float hp = zombie.hp;
            Tap(KeyCode.Alpha5);
            Assert.Equal(105, vp_FPSPlayer.SP.CurrentShooter.weapon_id);

            Tap(KeyCode.Mouse0);
            Host.Step(120);

            // The window covers x 20..29 and z 20..33 at y 2, which includes both the player's and
            // the zombie's cells. Any cell found empty counts as broken.
            int broken = 0;
            for (int x = 20; x < 30; x++)
                for (int z = 20; z < 34; z++)
                    if (MyWorld.getBlock(x, 2, z) == 0) broken++;
            Assert.True(broken > 0, "the blast broke floor blocks");
            Assert.True(zombie.hp < hp, "the zombie took blast damage");
        }

        // A TNT generator block placed in the map editor and saved (key Y): when the map is played it grows an oil
        // drum 8 s later; shot, the drum explodes, and the next one comes 8 s after that.
        [Fact]
        public void J14_TntGeneratorGrowsOilDrums()
        {
            Example.Scenes.Install();
            Host.LoadScene("fm_file_menu");
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            ToGame();
            Host.Step(60);
            Land();
            J06_Plans.Hold(flexi_block_util.TNT_GENE);
            ClickDown(new Vector3(24.5f, 2.1f, 24.5f));
            Assert.Equal(flexi_block_util.TNT_GENE, MyWorld.getBlock(25, 3, 25));
            Tap(KeyCode.Y);

            Host.LoadScene("fm_file_menu");
            Host.Step(2);
            // Single() requires exactly one map entry, the map just created and saved with Y. The
            // test fails if the list holds more.
            GameObject.Find("contents_map").GetComponentsInChildren<EntryMapEdit>().Single().SendMessage("button_select");
            Example.Scenes.Click("MenuController.play_current_map");
            ToGame();
            // Steps 450 and 510 bracket the drum's appearance: none exists at 450, and one exists
            // by 510.
            Host.Step(450);
            Assert.Null(GameObject.Find("oil_drum(Clone)"));
            Host.Step(60);
            GameObject drum = GameObject.Find("oil_drum(Clone)");
            Assert.NotNull(drum);

            Tap(KeyCode.Alpha3);
            Host.PressKey(KeyCode.Mouse0);
            for (int i = 0; i < 600 && drum != null; i++)
            {
                Quaternion aim = Quaternion.LookRotation(drum.transform.position - vp_FPSCamera.SP.transform.position);
                vp_FPSCamera.SP.SetAngle(aim.eulerAngles.y, aim.eulerAngles.x);
                Host.Step(1);
                if (vp_FPSPlayer.SP.CurrentShooter.AmmoCount == 0) Tap(KeyCode.R);
            }
            Host.ReleaseKey(KeyCode.Mouse0);
            Assert.True(drum == null, "the drum exploded");
            // The same bracket, counted from the explosion, shows that the generator's timer
            // starts again.
            Host.Step(450);
            Assert.Null(GameObject.Find("oil_drum(Clone)"));
            Host.Step(60);
            Assert.NotNull(GameObject.Find("oil_drum(Clone)"));
        }
    }
}
