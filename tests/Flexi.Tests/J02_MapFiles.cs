using System.Linq;
using LibNbt;
using LibNbt.Tags;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J02_MapFiles : GameSceneTest
    {
        // The map editor's file menu makes a new map; in the game scene the player places a block (slot 8's, looking
        // down) and Y saves it, and the file menu lists it and opens it again with that block.
        [Fact]
        public void J02_SaveMapWithKeyYAndLoadItFromFileMenu()
        {
            Example.Scenes.Install();
            Host.LoadScene("fm_file_menu");
            Host.Step(2);
            GameObject.Find("input_field_new_map").GetComponent<InputField>().text = "j02";
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            ToGame();
            Assert.True(FmStatSharp.is_edit_mode);
            Tap(KeyCode.Alpha8);
            LookDownAndClick();
            Tap(KeyCode.Y);
            Assert.Equal("File saved.", FlexiDialogManager.SP.yes_dialog.text_message.text);

            OpenFromFileMenu("j02.fm");
            Assert.Equal(3, MyWorld.getBlock(25, 3, 25));
            Assert.Equal(flexi_block_util.edit_mode_floor_block, MyWorld.getBlock(6, 2, 5));
        }

        // A map of the first version (blocks as a plain short array, no version tag) the player still has opens
        // through the file menu.
        [Fact]
        public void J02_VersionOneMapOpensFromFileMenu()
        {
            short[] blocks = new short[16 * 16 * 16];
            for (int i = 0; i < 16 * 16; i++) blocks[i] = 7;
            blocks[16 * 16 + 3] = 4;
            Example.Scenes.Install();
            new NbtFile
            {
                RootTag = new NbtCompound("level")
                {
                    new NbtShort("hsize", 16), new NbtShort("vsize", 16),
                    new NbtFloat("p_spawn_x", 8f), new NbtFloat("p_spawn_y", 4f), new NbtFloat("p_spawn_z", 8f),
                    new NbtShortArray("blocks", blocks)
                }
            }.SaveFile(FlexiDataManager.get_file_name("old.fm"), false);

            OpenFromFileMenu("old.fm");
            Assert.Equal(1, MyWorld.CHUNKMAX);
            Assert.Equal(4, MyWorld.getBlock(3, 1, 0));
            Assert.Equal(7, MyWorld.getBlock(9, 0, 9));
        }

        // The file menu's row of the map, then edit: the game scene loads it.
        void OpenFromFileMenu(string file)
        {
            Host.LoadScene("fm_file_menu");
            Host.Step(2);
            GameObject.Find("contents_map").GetComponentsInChildren<EntryMapEdit>().Single(e => e.header_file_name == file).SendMessage("button_select");
            Example.Scenes.Click("MenuController.edit_current_map");
            ToGame();
        }
    }
}
