using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J03_PlanFeatures : GameSceneTest
    {
        // A new adventure map made with the plan objects, the pixel-map town and the dungeon switched on in the
        // menu's terrain parameters: the generated world holds the blocks of the shipped plans (trees, rocks, watch
        // towers, road tiles) and of the dungeon image, none of which the terrain itself lays.
        [Fact]
        public void J03_PlanBlocksInGeneratedWorld()
        {
            Random.InitState(3);
            Example.Scenes.Install();
            Host.LoadScene("ugui_adventure");
            Host.Step(2);
            TerrainParams p = GameObject.Find("MenuController").GetComponent<GenerateTerrainParams>().terrain_params;
            p.perlin_seed = 6;
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            for (int i = 0; i < 600 && Application.loadedLevelName != "flexitest"; i++) Host.Step(1);
            Host.Step(5);
            WaitForWorld();

            Assert.Equal(2, FmStatSharp.world_type);
            int[] count = new int[flexi_block_util.max_block];
            int size = MyWorld.CHUNKMAX * MyWorld.CHUNKSZ * MyWorld.FLDMAX;
            for (int x = 0; x < size; x++)
                for (int z = 0; z < size; z++)
                    for (int y = 3; y < MyWorld.CHUNKVMAX * MyWorld.CHUNKSZ; y++)
                        count[MyWorld.getBlock(x, y, z) % 10000]++;
            Assert.True(count[flexi_block_util.WOOD] > 0 && count[flexi_block_util.LEAVES] > 0, "trees (new_tree.plan)");
            Assert.True(count[flexi_block_util.MOSS_STONE] > 0, "rocks (_rock3/_rock4.fpl)");
            Assert.True(count[flexi_block_util.FENCE] > 0, "watch towers (watch_tower.plan)");
            Assert.True(count[flexi_block_util.DOUBLE_STONE_SLAB] > 0 && count[flexi_block_util.MILD_STONE] > 0, "road tiles (_road2_*.fpl)");
            Assert.True(count[flexi_block_util.BEDROCK] > 0, "the dungeon's roof (_produngeon.png)");
        }
    }
}
