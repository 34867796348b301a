/*
 * Checks the in-game store against saved data. Each test stores a gem total, opens the store in a
 * tab, and acts on item rows found by item name. Gem purchases go through the store's purchasing
 * layer, which answers unpaid unless testAnswersPaid is set. After a purchase the tests check the
 * gem total in memory, on screen and in saved data, and some restart the host to prove it was
 * saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Flexi.Tests
{
    public class J20_Shop : GameTest
    {
        static void SaveGems(int gems)
        {
            // The total is written and then saved, so it is in the stored data before the store
            // opens.
            FlexiDataManager.write_data("data_total_gems", gems);
            FlexiDataManager.exec_save_data();
        }

        static void OpenStore(string mode)
        {
            Example.Scenes.Install();
            Host.LoadScene("menu_store");
            Host.Step(2);
            Example.Scenes.Click("button_shop.click");
            // The mode names the tab button: "armor" clicks button_armor.
            Example.Scenes.Click("button_" + mode + ".click");
            Host.Step(1);
        }

        static entry_shop_item Row(string item)
        {
            // Single throws unless exactly one row has that item name.
            return FlexiItemShopUI.SP.contents_scope.GetComponentsInChildren<entry_shop_item>().Single(e => e.item_comp.name == item);
        }

        // The gem shop's pack of 15000 gems, bought through the store.
        static void BuyGemPack()
        {
            Example.Scenes.Click("button_gem_shop.click");
            Host.Step(1);
            FlexiGemShopUI.SP.contents.GetComponentsInChildren<EntryGemShop>().Single(e => e.title_obj.text == "YOU GET 15000G").SendMessage("button_select");
            Host.Step(1);
        }

        [Fact]
        public void J20_BuyItemWithGemsAndEquip()
        {
            SaveGems(5000);
            OpenStore("armor");

            // buy a head: the price is taken, the head is owned and worn
            Row("head2").SendMessage("button_select");
            Example.Scenes.Click("button_buy.click");
            Example.Scenes.Click("yes_no_dialog.push_yes");
            Host.Step(1);
            // Buying head2 takes 2000 gems here: 5000 becomes 3000.
            Assert.Equal(3000, FlexiDataManager.road_int("data_total_gems", 0));
            Assert.True(ShopItem.GetShopItem("head2").is_own_this());
            Assert.Equal("head2", FlexiDataManager.road_string("data_head_equipment"));

            // wear another head already owned
            Row("head4").SendMessage("button_select");
            Example.Scenes.Click("button_equip.click");
            Host.Step(1);
            // Equipping must not have logged any error.
            Assert.Null(Debug.lastError);

            // the player quits and starts again: all of it was saved
            Host.Quit();
            Host.Reset();
            // Zeroed in memory, so the 3000 asserted after reopening can only come from saved
            // data.
            FlexiDataManager.data_total_gems = 0;
            OpenStore("armor");
            Assert.Equal(3000, (int)FlexiDataManager.data_total_gems);
            Assert.Equal("3000", FlexiItemShopUI.SP.current_gem_text.text);
            Assert.True(Row("head4").is_equiped);
            // head2 stays owned but is no longer worn, so its row shows the INVENTRY label instead
            // of an equipped mark.
            Assert.Equal("INVENTRY", Row("head2").equip_obj.text);
            Assert.Null(Debug.lastError);
        }

        [Fact]
        public void J20_NotEnoughGemsRefusedAndGemPackUnpaid()
        {
            // 1000 gems is below head2's price of 2000.
            SaveGems(1000);
            OpenStore("armor");

            Row("head2").SendMessage("button_select");
            Example.Scenes.Click("button_buy.click");
            Assert.Equal("Need more gems!", FlexiDialogManager.SP.yes_dialog.text_message.text);
            // The refusal comes before any confirm dialog opens.
            Assert.False(FlexiDialogManager.SP.yes_no_dialog.gameObject.activeSelf);
            Assert.False(ShopItem.GetShopItem("head2").is_own_this());
            Example.Scenes.Click("yes_dialog.push_yes");

            // a gem pack through the store: the store answers unpaid, no gems are added
            BuyGemPack();
            Assert.Equal("Purchase failed.", FlexiDialogManager.SP.yes_dialog.text_message.text);
            Assert.Equal(1000, FlexiDataManager.road_int("data_total_gems", 0));
            Assert.Equal(1000, (int)FlexiDataManager.data_total_gems);
            // After the failed purchase the store's controls are no longer covered by the
            // disabling image.
            Assert.False(FlexiItemShopUI.SP.control_disabled_image.activeSelf);
            Assert.Null(Debug.lastError);
        }

        // A gem pack the store answers paid: its gems are added to the total, shown and saved.
        [Fact]
        public void Rules_PaidGemPackAddsAndSavesGems()
        {
            SaveGems(1000);
            OpenStore("armor");
            UnityPurchasing.testAnswersPaid = true;
            // The finally block resets the flag even if the purchase throws, so later tests get
            // unpaid answers again.
            try { BuyGemPack(); }
            finally { UnityPurchasing.testAnswersPaid = false; }

            // 1000 saved gems plus the 15000 pack shows 16000.
            Assert.Equal("16000", FlexiItemShopUI.SP.current_gem_text.text);
            Assert.False(FlexiItemShopUI.SP.control_disabled_image.activeSelf);
            // After the reset the total is read back from storage, proving it was saved.
            Host.Reset();
            Assert.Equal(16000, FlexiDataManager.road_int("data_total_gems", 0));
        }
    }
}
