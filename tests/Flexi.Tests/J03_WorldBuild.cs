using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J03_WorldBuild : GameSceneTest
    {
        // A new map (no header yet) is generated from the game controller's terrain parameters: Perlin hills, a sea
        // up to the ground level, the bottom layer, and the header saved so the next load finds it.
        [Fact]
        public void J03_GenerateWorldFromTerrainParams()
        {
            MyWorld.map_folder_name = "j03_map";
            StartGame(FlexiGameMode.LOCAL_ADVENTURE, "header.fhd");

            Assert.Equal(2, FmStatSharp.world_type);
            Assert.True(MyWorld.flds[0, 0].loaded);
            HashSet<int> heights = new HashSet<int>();
            int water = 0;
            for (int x = 0; x < MyWorld.CHUNKMAX * MyWorld.CHUNKSZ; x += 4)
                for (int z = 0; z < MyWorld.CHUNKMAX * MyWorld.CHUNKSZ; z += 4)
                {
                    Assert.Equal(7, MyWorld.getBlock(x, 0, z));
                    int top = 0;
                    for (int y = 0; y < MyWorld.CHUNKVMAX * MyWorld.CHUNKSZ; y++)
                    {
                        int b = MyWorld.getBlock(x, y, z);
                        if (b == 8) water++;
                        else if (b != 0) top = y;
                    }
                    heights.Add(top);
                }
            Assert.True(heights.Count >= 3, "hills of several heights");
            Assert.True(water > 0, "a sea");
            Assert.True(File.Exists(FlexiDataManager.get_file_name("j03_map/header.fhd")));
        }

        // The default stage loads its shipped map (human_base2.fm): the player starts on one of its player spawns,
        // and the zombies of the match come from its enemy spawns.
        [Fact]
        public void J03_StageLoadsShippedMap()
        {
            StartGame();

            Assert.Equal(1, FmStatSharp.world_type);
            GameObject[] players = GameObject.FindGameObjectsWithTag("player_spawn"), enemies = GameObject.FindGameObjectsWithTag("enemy_spawn");
            Assert.Equal(4, players.Length);
            Assert.Equal(8, enemies.Length);
            Assert.Contains(players, s => s.transform.position == FlexiGameController.SP.init_start_pos);
            Host.Step(100);
            Ready();
            GameObject[] zombies = new GameObject[0];
            for (int i = 0; i < 300 && zombies.Length == 0; i++)
            {
                Host.Step(1);
                zombies = GameObject.FindGameObjectsWithTag("enemy");
            }
            Assert.NotEmpty(zombies);
            Assert.Contains(enemies, s => Vector3.Distance(s.transform.position, zombies[0].transform.position) < 1f);
        }

        // A map file that is missing gets a flat field of the map-edit size; the player drops onto it at the spawn
        // point.
        [Fact]
        public void J03_StageWithoutMapFileGetsFlatField()
        {
            StartGame(FlexiGameMode.LOCAL_PRESET, "j03_none.fm");

            Assert.Equal(1, FmStatSharp.world_type);
            Assert.Equal(FmStatManager.map_edit_chunk_wsize, MyWorld.CHUNKMAX);
            Assert.Equal(flexi_block_util.edit_mode_floor_block, MyWorld.getBlock(5, 2, 5));
            Assert.Equal(0, MyWorld.getBlock(5, 3, 5));
            Host.Step(240);
            Vector3 pos = vp_FPSPlayer.SP.transform.position;
            Assert.Equal(FlexiGameController.SP.init_start_pos.x, pos.x, 2);
            Assert.InRange(pos.y, 2f, 2.2f);
            Assert.True(vp_FPSPlayer.SP.Controller.CharacterController.isGrounded);
        }
    }
}
