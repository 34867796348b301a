using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J11_Inventory : GameSceneTest
    {
        // A block item (the debris a broken block leaves) touched by the player goes onto the stack of that block in
        // the hotbar and the slot shows the new count; the number keys pick the slot whose block or weapon is held.
        [Fact]
        public void J11_PickUpBlockAndSelectSlot()
        {
            StartGame();
            Host.Step(100);
            UserPlayer inventory = UserPlayer.local_player;
            Assert.Equal(5, (short)inventory.weapon_slots[0]);
            int count = (short)inventory.weapon_slots_num[0];

            GameObject debris = flexi_prefab_manager.SP.effect_prefabs[1].GetComponent<bk_debri_cs>().item_particle_prefab;
            GameObject item = Object.Instantiate(debris, vp_FPSPlayer.SP.transform.position + Vector3.up * 0.5f, Quaternion.identity);
            item.GetComponent<uv_texture_cs>().set_uv(5);
            Host.Step(3);

            Assert.True(item == null, "the item is taken");
            Assert.Equal(count + 1, (short)inventory.weapon_slots_num[0]);
            Assert.Equal((count + 1).ToString(), ugui_ingame_menu.SP.weapon_slot_entries[0].text_item_num.text);

            Tap(KeyCode.Alpha2);
            Assert.Equal(2, UserPlayer.current_cursor_index);
            Assert.Equal(ShopItem.GetShopItem("shotgun").icon_id, UserPlayer.current_set_block);
            Assert.Equal(UserPlayer.current_set_block, vp_FPSPlayer.SP.CurrentShooter.weapon_id);
            Tap(KeyCode.Alpha1);
            Assert.Equal(5, UserPlayer.current_set_block);
        }
    }
}
