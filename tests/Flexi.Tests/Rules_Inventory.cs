using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class Rules_Inventory : GameTest
    {
        // A local game's starting slots hold WOODEN_PLANK x20 in weapon slot 0 (slot id 100), BRICK x20 in item slot 0
        // and no free weapon slot. A stack holds at most SLOT_MAX_AMOUNT (500): the rest goes on to the first empty
        // item slot; a block id above 10000 (a turned block) stacks with its plain id.
        [Fact]
        public void Inventory_StacksStopAt500AndOverflowToNextEmptySlot()
        {
            FlexiGameMode.SetGemeVals(FlexiGameMode.LOCAL_PRESET);
            Example.Scenes.Install();
            Host.LoadScene("flexitest");
            Host.Step(2);
            UserPlayer inv = UserPlayer.local_player;
            Assert.Equal(flexi_block_util.BRICK, inv.get_item_id(0));
            Assert.Equal(20, inv.get_item_num(0));
            Assert.Equal(0, inv.get_item_id(1));

            inv.add_item_to_slot(flexi_block_util.BRICK, 490);
            Assert.Equal(500, inv.get_item_num(0));
            Assert.Equal(flexi_block_util.BRICK, inv.get_item_id(1));
            Assert.Equal(10, inv.get_item_num(1));

            inv.add_item_to_slot(10000 + flexi_block_util.BRICK, 5);
            Assert.Equal(15, inv.get_item_num(1));

            Assert.Equal(flexi_block_util.WOODEN_PLANK, inv.get_item_id(UserPlayer.WEAPON_SLOT_OFFSET));
            inv.add_item_to_slot(flexi_block_util.WOODEN_PLANK, 500);
            Assert.Equal(500, inv.get_item_num(UserPlayer.WEAPON_SLOT_OFFSET));
            Assert.Equal(flexi_block_util.WOODEN_PLANK, inv.get_item_id(2));
            Assert.Equal(20, inv.get_item_num(2));
        }
    }
}
