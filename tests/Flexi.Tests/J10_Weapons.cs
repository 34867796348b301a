using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J10_Weapons : GameSceneTest
    {
        // Slot 3 holds the MP5, shown with the scope saved for it: fire spends rounds (shown on the ammo view), R reloads from stock, the right button
        // zooms the camera in and releasing it zooms back out.
        [Fact]
        public void J10_FireReloadAndZoom()
        {
            FlexiDataManager.write_data("mp5_scope", 0);
            StartGame();
            Host.Step(60);
            Tap(KeyCode.Alpha3);
            vp_FPSShooter gun = vp_FPSPlayer.SP.CurrentShooter;
            Assert.Equal(ShopItem.GetShopItem("mp5").icon_id, gun.weapon_id);
            GameObject hands = WeaponSwitcher.SP.weapon_skins[ShopItem.get_player_obj_index(gun.weapon_id)[1]];
            Assert.True(hands.activeSelf);
            Assert.NotNull(hands.GetComponentInChildren<FlexiScopeController>());
            int full = gun.AmmoCount;
            int stock = gun.stock_ammo_count;

            Host.PressKey(KeyCode.Mouse0);
            Host.Step(30);
            Host.ReleaseKey(KeyCode.Mouse0);
            Host.Step(2);
            int spent = full - gun.AmmoCount;
            Assert.True(spent > 0);
            Assert.Equal(gun.AmmoCount.ToString(), FlexiAmmoView.SP.ammo_label.text);

            Tap(KeyCode.R);
            Host.Step(200);
            Assert.Equal(full, gun.AmmoCount);
            Assert.Equal(stock - spent, (int)gun.stock_ammo_count);

            float fov = vp_FPSCamera.SP.m_camera.fieldOfView;
            Host.PressKey(KeyCode.Mouse1);
            Host.Step(60);
            Assert.True(vp_FPSPlayer.SP.is_zoom);
            Assert.True(vp_FPSCamera.SP.m_camera.fieldOfView < fov);
            Host.ReleaseKey(KeyCode.Mouse1);
            Host.Step(60);
            Assert.Equal(fov, vp_FPSCamera.SP.m_camera.fieldOfView, 1);
        }
    }
}
