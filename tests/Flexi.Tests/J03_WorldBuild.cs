using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J03_WorldBuild : GameSceneTest
    {
        // A new adventure map (no header yet) is generated from the menu's terrain parameters: Perlin hills, a sea up
        // to the ground level, the bottom layer, and, with the plan objects, the pixel-map town and the dungeon switched
        // on, the blocks of the shipped plans (trees, rocks, watch towers, road tiles) and of the dungeon image, none of
        // which the terrain itself lays; the header is saved so the next load finds it.
        [Fact]
        public void J03_GenerateWorldFromTerrainParams()
        {
            Example.Scenes.Install();
            Host.LoadScene("ugui_adventure");
            Host.Step(2);
            TerrainParams p = GameObject.Find("MenuController").GetComponent<GenerateTerrainParams>().terrain_params;
            p.perlin_seed = 6;
            p.ground_level = 12;
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            ToGame();

            Assert.Equal(2, FmStatSharp.world_type);
            Assert.True(MyWorld.flds[0, 0].loaded);
            HashSet<int> heights = new HashSet<int>();
            int[] count = new int[flexi_block_util.max_block];
            int size = MyWorld.CHUNKMAX * MyWorld.CHUNKSZ * MyWorld.FLDMAX;
            // the player starts above the world's middle
            Assert.Equal(new Vector2(size / 2, size / 2), new Vector2(FlexiGameController.SP.init_start_pos.x, FlexiGameController.SP.init_start_pos.z));
            for (int x = 0; x < size; x++)
                for (int z = 0; z < size; z++)
                {
                    Assert.Equal(flexi_block_util.BEDROCK, MyWorld.getBlock(x, 0, z));
                    int top = 0;
                    for (int y = 3; y < MyWorld.CHUNKVMAX * MyWorld.CHUNKSZ; y++)
                    {
                        int b = MyWorld.getBlock(x, y, z);
                        count[b % 10000]++;
                        if (b != 0 && b != flexi_block_util.WATER) top = y;
                    }
                    heights.Add(top);
                }
            Assert.True(heights.Count >= 3, "hills of several heights");
            Assert.True(count[flexi_block_util.WATER] > 0, "a sea");
            Assert.True(count[flexi_block_util.WOOD] > 0 && count[flexi_block_util.LEAVES] > 0, "trees (new_tree.plan)");
            Assert.True(count[flexi_block_util.MOSS_STONE] > 0, "rocks (_rock3/_rock4.fpl)");
            Assert.True(count[flexi_block_util.FENCE] > 0, "watch towers (watch_tower.plan)");
            Assert.True(count[flexi_block_util.DOUBLE_STONE_SLAB] > 0 && count[flexi_block_util.MILD_STONE] > 0, "road tiles (_road2_*.fpl)");
            Assert.True(count[flexi_block_util.BEDROCK] > 0, "the dungeon's roof (_produngeon.png)");
            Assert.True(File.Exists(FlexiDataManager.get_file_name("new_map/header.fhd")));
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
