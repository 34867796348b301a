using System.IO;
using LibNbt;
using LibNbt.Tags;
using Xunit;

namespace Flexi.Tests
{
    public class J02_MapFiles : GameTest
    {
        [Fact]
        public void J02_SaveAndLoadMapFieldAndPlan()
        {
            short[] blocks = new short[16 * 16 * 8];
            for (int i = 0; i < blocks.Length; i++) blocks[i] = (short)(i % 7 == 0 ? 3 : 0);
            string map = Path.Combine(root, "a.fm");
            FlexiNbt.save_map2(map, new FlexiMineLevel(16, 8, blocks) { p_spawn_x = 1.5f, p_spawn_y = 9f, p_spawn_z = 2.5f });
            FlexiMineLevel level = FlexiNbt.load_map2(map);
            Assert.Equal(16, level.hsize);
            Assert.Equal(8, level.vsize);
            Assert.Equal(9f, level.p_spawn_y);
            Assert.Equal(blocks, level.blocks);

            // A multi-field map's field is saved and loaded back on the worker thread.
            MyWorld.map_folder_name = "fields";
            Directory.CreateDirectory(FlexiDataManager.get_file_name("fields/field"));
            MyWorld.insert_flds();
            MyField field = MyWorld.flds[0, 0];
            field.allocate_blocks();
            field.blocks[5] = 42;
            field.save_field(true);
            field.unload_fld();
            field.load_fld(true);
            for (int i = 0; i < 500 && !field.loaded; i++) System.Threading.Thread.Sleep(10);
            Assert.True(field.loaded);
            Assert.Equal(42, field.blocks[5]);

            string plan = Path.Combine(root, "p.fpl");
            FlexiNbt.save_plan(plan, new FlexiPlan(new short[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 2, 2, 2));
            Assert.Equal(new short[] { 1, 2, 3, 4, 5, 6, 7, 8 }, FlexiNbt.load_plan(plan).blocks);
        }

        [Fact]
        public void J02_VersionOneMapLoadsThroughRetryAndMissingMapIsNull()
        {
            string map = Path.Combine(root, "old.fm");
            NbtFile file = new NbtFile
            {
                RootTag = new NbtCompound("level")
                {
                    new NbtShort("hsize", 2), new NbtShort("vsize", 1),
                    new NbtFloat("p_spawn_x", 0f), new NbtFloat("p_spawn_y", 4f), new NbtFloat("p_spawn_z", 0f),
                    new NbtShortArray("blocks", new short[] { 1, 0, 0, 9 })
                }
            };
            file.SaveFile(map, false);
            Assert.Equal(new short[] { 1, 0, 0, 9 }, FlexiNbt.load_map2(map).blocks);
            Assert.Null(FlexiNbt.load_map2(Path.Combine(root, "none.fm")));
        }
    }
}
