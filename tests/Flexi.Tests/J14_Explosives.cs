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
            for (int i = 0; i < 1500 && !ship.is_dead; i++)
            {
                Quaternion aim = Quaternion.LookRotation(ship.transform.position - vp_FPSCamera.SP.transform.position);
                vp_FPSCamera.SP.SetAngle(aim.eulerAngles.y, aim.eulerAngles.x);
                Host.Step(1);
                if (vp_FPSPlayer.SP.CurrentShooter.AmmoCount == 0) Tap(KeyCode.R);
            }
            Host.ReleaseKey(KeyCode.Mouse0);
            Assert.True(ship.is_dead, "the airship was shot down");

            vp_FPSCamera.SP.SetAngle(yaw, 0f);
            Ready();
            vp_FPSPlayer.SP.transform.position = new Vector3(24.5f, 2.1f, 24.5f);
            Host.SetAxis("Mouse Y", -9f);
            Host.Step(1);
            Host.SetAxis("Mouse Y", 0f);
            FlexiObjectSpawn.SP.spawn_zombie(0, 1, new Vector3(24.5f, 2.1f, 27.5f));
            FlexiCharaController zombie = GameObject.FindGameObjectWithTag("enemy").GetComponent<FlexiCharaController>();
            float hp = zombie.hp;
            Tap(KeyCode.Alpha5);
            Assert.Equal(105, vp_FPSPlayer.SP.CurrentShooter.weapon_id);

            Tap(KeyCode.Mouse0);
            Host.Step(120);

            int broken = 0;
            for (int x = 20; x < 30; x++)
                for (int z = 20; z < 34; z++)
                    if (MyWorld.getBlock(x, 2, z) == 0) broken++;
            Assert.True(broken > 0, "the blast broke floor blocks");
            Assert.True(zombie.hp < hp, "the zombie took blast damage");
        }
    }
}
