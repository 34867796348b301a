using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J13_Zombies : GameSceneTest
    {
        // Once the match starts zombies spawn every few seconds with the hp of their type and level; shot by the
        // player's gun one loses hp, dies (becomes a body) and counts as the player's zombie kill; the others walk from
        // their spawn points to the idle player and hurt it.
        [Fact]
        public void J13_ZombiesSpawnAndAreKilled()
        {
            StartGame();
            Host.Step(100);
            Ready();
            Host.Step(200);
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("enemy");
            Assert.NotEmpty(zombies);
            FlexiCharaController zombie = zombies[0].GetComponent<FlexiCharaController>();
            Assert.Equal(ZombieInfo.GetZombieInfo(zombie.zombie_type).get_zombie_hp(1), zombie.max_hp);

            // the zombie stands in front of the player, who shoots it with the MP5
            Transform player = vp_FPSPlayer.SP.transform;
            Assert.True(ShootAt(zombie.transform, () => zombie.hp <= 0f));
            Host.Step(2);
            Assert.Equal("dead_player", zombie.gameObject.tag);
            Assert.Equal(1, (int)FPSPlayerNodeFm.get_local_entry().zombie_kills);

            // a boss burned to death (the fire's weapon id 116) counts too, and its body logs no error
            FlexiObjectSpawn.SP.spawn_zombie(12, 1, player.position + player.forward * 4f);
            Host.Step(1);
            GameObject boss = System.Array.Find(GameObject.FindGameObjectsWithTag("enemy"), z => z.GetComponent<FlexiCharaController>().is_boss);
            boss.SendMessage("Damage", BulletMes.create_mes(FlexiNetworkManager.get_default_owner(), 116, 1e9f, boss.transform.position, -1, player.position));
            Host.Step(10);
            Assert.Equal("dead_player", boss.tag);
            Assert.True(FPSPlayerNodeFm.get_local_entry().zombie_kills > 1);
            Assert.Null(Debug.lastError);

            float health = vp_FPSPlayer.SP.m_Health;
            for (int i = 0; i < 3000 && vp_FPSPlayer.SP.m_Health >= health; i++) Host.Step(1);
            Assert.True(vp_FPSPlayer.SP.m_Health < health, "a zombie came and hit the player");
        }
    }
}
