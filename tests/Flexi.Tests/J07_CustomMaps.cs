using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J07_CustomMaps : GameSceneTest
    {
        [Fact]
        public void J07_CreateMapSeeItListedAndDeleteIt()
        {
            Example.Scenes.Install();
            Host.LoadScene("ugui_adventure");
            Host.Step(2);

            // the new-map form: a name and "play"; the game is asked to load with the new map's folder
            GameObject.Find("input_new_map").GetComponentInChildren<InputField>().text = "my_map";
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            Assert.Equal("loading", Application.loadedLevelName);
            Assert.Equal("my_map", MyWorld.map_folder_name);
            Assert.Equal("header.fhd", FmStatManager.current_fm_file_path);
            Assert.False(FmStatSharp.is_edit_mode);

            // the game scene generates the new map and saves it: its header in the map's folder
            ToGame();

            Host.LoadScene("ugui_adventure");
            Host.Step(2);
            entry_adv_map row = GameObject.Find("contents_map").GetComponentsInChildren<entry_adv_map>().Single(e => e.title_obj.text == "my_map");
            Assert.Equal("header.fhd", row.header_file_name);

            // a second map of the same name is refused
            GameObject.Find("input_new_map").GetComponentInChildren<InputField>().text = "my_map";
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            Assert.Equal("ugui_adventure", Application.loadedLevelName);
            Assert.Equal("A map of this name already exists.", GameObject.Find("dialog_error").GetComponent<flexi_dialog_error>().text_mes.text);

            // choose it and delete it: the folder and its row are gone
            row.SendMessage("button_select");
            Example.Scenes.Click("MenuController.push_delete_button");
            Assert.True(GameObject.Find("dialog_delete").activeSelf);
            Example.Scenes.Click("MenuController.delete_map");
            Host.Step(1);
            Assert.False(Directory.Exists(FlexiDataManager.get_file_name("my_map")));
            Assert.True(row == null);
        }

        // Base map ON in the new-map form (the first base stage's map shows) makes the new map from that map: its
        // three control points are there.
        [Fact]
        public void J07_NewMapFromTheShownBaseMap()
        {
            Example.Scenes.Install();
            Host.LoadScene("fm_file_menu");
            Host.Step(2);
            Example.Scenes.Click("MenuController.toggle_base_map");
            GameObject.Find("input_field_new_map").GetComponent<InputField>().text = "from_base";
            Example.Scenes.Click("MenuController.create_new_map_and_play");
            ToGame();
            int points = 0;
            for (int x = 0; x < 48; x++) for (int y = 0; y < 32; y++) for (int z = 0; z < 48; z++) if (MyWorld.getBlock(x, y, z) % 10000 == flexi_block_util.CONTROL_POINT) points++;
            Assert.Equal(3, points);
        }
    }
}
