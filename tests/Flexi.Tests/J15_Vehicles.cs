using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J15_Vehicles : GameSceneTest
    {
        // A truck called next to the player is picked up by the player's scanner (the ride button shows); holding V
        // boards it as pilot with its machine gun in hand (Space fires it), W and D drive and turn it with the player
        // in its seat, F2 moves the player to seat 1 (the truck stops, the player's own weapons come back) and V gets
        // the player off beside it.
        [Fact]
        public void J15_BoardDriveChangeSeatAndLeave()
        {
            StartGame();
            Land();
            Ready();
            short own_weapon = UserPlayer.local_player.weapon_slots[3];
            FlexiObjectSpawn.SP.spawn_titan(TitanController.TYPE_TRUCK, vp_FPSPlayer.SP.transform.position + new Vector3(1.5f, 0.2f, 0f));
            Host.Step(10);
            vp_FPSPlayer player = vp_FPSPlayer.SP;
            Assert.NotNull(player.selected_titan_obj);
            Assert.True(player.titan_ride_button_obj.activeSelf);
            TitanController truck = player.selected_titan_obj.GetComponent<TitanController>();
            // a zombie that walks out of the scanner leaves the truck selected
            FlexiObjectSpawn.SP.spawn_zombie(0, 1, player.transform.position + new Vector3(-1.5f, 0f, 0f));
            Host.Step(2);
            GameObject zombie = System.Array.Find(GameObject.FindGameObjectsWithTag("enemy"), z => Vector3.Distance(z.transform.position, player.transform.position) < 3f);
            zombie.transform.position += new Vector3(-10f, 0f, 0f);
            Host.Step(3);
            Assert.True(player.titan_ride_button_obj.activeSelf);

            Host.PressKey(KeyCode.V);
            Host.Step(90);
            Host.ReleaseKey(KeyCode.V);
            Host.Step(5);
            Assert.True(player.is_riding_titan);
            Assert.Equal(TitanController.TYPE_TRUCK, player.riding_titan_type);
            Assert.Equal(TitanController.POS_PILOT, player.current_seat_index);
            Assert.Equal(ShopItem.GetShopItem("vclmg").icon_id, player.CurrentShooter.weapon_id);
            int ammo = player.CurrentShooter.AmmoCount;
            Tap(KeyCode.Space);
            Assert.Equal(ammo - 1, (int)player.CurrentShooter.AmmoCount);

            Vector3 start = truck.transform.position, heading = truck.transform.forward;
            Host.PressKey(KeyCode.W);
            Host.PressKey(KeyCode.D);
            Host.Step(60);
            Host.ReleaseKey(KeyCode.W);
            Host.ReleaseKey(KeyCode.D);
            Assert.True(Vector3.Dot(truck.transform.position - start, heading) > 2f);
            Assert.True(Vector3.Dot(heading, truck.transform.forward) < Mathf.Cos(30f * Mathf.Deg2Rad));
            Assert.True(Vector3.Distance(player.transform.position, truck.m_seat_info[0].seat_obj.transform.position) < 0.01f);

            Tap(KeyCode.F2);
            Host.Step(1);
            Assert.Equal(1, player.current_seat_index);
            Assert.Null(truck.m_riders[0]);
            Assert.NotNull(truck.m_riders[1]);
            Vector3 stopped = truck.transform.position;
            Host.Step(10);
            Assert.True(Vector3.Distance(stopped, truck.transform.position) < 0.01f);
            Assert.Equal(own_weapon, (short)UserPlayer.local_player.weapon_slots[3]);
            Assert.True(Vector3.Distance(player.transform.position, truck.m_seat_info[1].seat_obj.transform.position) < 0.01f);

            Tap(KeyCode.V);
            Assert.False(player.is_riding_titan);
            Assert.Equal(TitanController.TYPE_NONE, player.riding_titan_type);
            Assert.All(truck.m_riders, rider => Assert.Null(rider));
            Assert.Null(player.selected_titan_obj);
            Assert.True(Vector3.Distance(player.transform.position, truck.transform.position + 2f * truck.transform.right) < 0.5f);
        }

        // A titan has one seat and no seat change: its pilot carries it (it walks where the player walks, with its
        // guns in hand) and leaves it standing where it got off.
        [Fact]
        public void J15_TitanWalksWithItsPilot()
        {
            StartGame();
            Land();
            Ready();
            FlexiObjectSpawn.SP.spawn_titan(TitanController.TYPE_TITAN, vp_FPSPlayer.SP.transform.position + new Vector3(1.5f, 0.2f, 0f));
            Host.Step(10);
            vp_FPSPlayer player = vp_FPSPlayer.SP;
            GameObject titan = player.selected_titan_obj;
            Host.PressKey(KeyCode.V);
            Host.Step(90);
            Host.ReleaseKey(KeyCode.V);
            Host.Step(5);
            Assert.True(player.is_riding_titan);
            Assert.Equal(ShopItem.GetShopItem("titanmsg").icon_id, player.CurrentShooter.weapon_id);

            Vector3 start = titan.transform.position;
            Host.PressKey(KeyCode.W);
            Host.Step(30);
            Host.ReleaseKey(KeyCode.W);
            Host.Step(30);
            Assert.True(Vector3.Distance(titan.transform.position, start) > 2f);
            Assert.True(Vector3.Distance(titan.transform.position, player.transform.position) < 0.01f);
            Tap(KeyCode.F2);
            Assert.Equal(TitanController.POS_PILOT, player.current_seat_index);
            // its guns are not the pilot's to swap for an item
            Example.Scenes.Click("UI_zombie/game_ui.goto_edit_mode");
            Example.Scenes.Click("UI_zombie/ugui_ingame_menu/weapon_slot_4.selected");
            Example.Scenes.Click("UI_zombie/ugui_ingame_menu/item_slot_0.selected");
            Example.Scenes.Click("UI_zombie/game_ui.back_to_game");
            Assert.Equal(ShopItem.GetShopItem("titangl").icon_id, (short)UserPlayer.local_player.weapon_slots[4]);

            Vector3 left_at = titan.transform.position;
            Tap(KeyCode.V);
            Host.Step(10);
            Assert.False(player.is_riding_titan);
            Assert.Null(titan.transform.parent);
            Assert.True(Vector3.Distance(titan.transform.position, left_at) < 0.2f);
        }
    }
}
