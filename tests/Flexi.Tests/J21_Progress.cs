using System.Linq;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J21_Progress : GameTest
    {
        [Fact]
        public void J21_StoredStatsShowOnStatsScreen()
        {
            ShopItem mp5 = ShopItem.GetShopItem("mp5");
            FlexiDataManager.write_data("data_total_zombies", 42);
            FlexiDataManager.write_data("weapon_kills_" + mp5.icon_id, 7);
            FlexiDataManager.exec_save_data();

            Example.Scenes.Install();
            Host.LoadScene("menu_home");
            Host.Step(1);
            Example.Scenes.Click("menu_controller.goto_stats");
            Host.Step(1);

            Assert.Equal("ugui_stats", Application.loadedLevelName);
            Assert.Equal("42", GameObject.Find("contents_overview").GetComponentsInChildren<entry_overview>().Single(e => e.key_obj.text == "TOTAL ZOMBIE KILLS").data_obj.text);
            Assert.Equal("KILLS 7", GameObject.Find("contents_weapons").GetComponentsInChildren<EntryWeapons>().Single(e => e.name_obj.text == mp5.show_name).kills_obj.text);
            Assert.Equal("42 / 1000", GameObject.Find("contents_achivements").GetComponentsInChildren<EntryAchievement>().Single(e => e.title_obj.text == "Total Zombies 1").proggress_obj.text);
        }
    }
}
