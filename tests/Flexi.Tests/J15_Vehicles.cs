using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J15_Vehicles : GameSceneTest
    {
        // A titan called next to the player is picked up by the player's scanner (the ride button shows); holding V
        // boards it as pilot: the player rides it and its guns replace the player's weapon slots.
        [Fact]
        public void J15_BoardTitan()
        {
            StartGame();
            Land();
            Ready();
            FlexiObjectSpawn.SP.spawn_titan(TitanController.TYPE_TITAN, vp_FPSPlayer.SP.transform.position + new Vector3(1.5f, 0.2f, 0f));
            Host.Step(10);
            vp_FPSPlayer player = vp_FPSPlayer.SP;
            Assert.NotNull(player.selected_titan_obj);
            Assert.True(player.titan_ride_button_obj.activeSelf);

            Host.PressKey(KeyCode.V);
            Host.Step(90);
            Host.ReleaseKey(KeyCode.V);
            Host.Step(5);

            Assert.True(player.is_riding_titan);
            Assert.Equal(TitanController.TYPE_TITAN, player.riding_titan_type);
            Assert.Same(player.transform, player.selected_titan_obj.transform.parent);
            Assert.Equal(ShopItem.GetShopItem("titanmsg").icon_id, (short)UserPlayer.local_player.weapon_slots[0]);
        }
    }
}
