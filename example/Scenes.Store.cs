// The start's scene table: the store scenes (menu_store), the objects each holds as its scene file would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void AddStore()
        {
            s_Table["menu_store"] = MenuStore;
        }

        // The store: the menu base and dialogs, the controllers that load the saved data and go back
        // (button_back.click), and the item shop, which button_shop.click opens.
        static void MenuStore()
        {
            MenuBase();
            MenuDialogs();
            Add<hf_home_controller>("home_controller");
            hf_menu_controller menu = Add<hf_menu_controller>("menu_controller");
            StoreButton("button_back", null, () => menu.StartCoroutine(menu.back_from_store()));
            FlexiItemShopUI shop = ItemShop(Add<flexi_prefab_manager>("prefab_manager"));
            StoreButton("button_shop", null, shop.open_win);
        }

        // The item shop (hidden by its Start until opened): lists, stats and upgrades, scopes, gem packs, with its
        // preview rig, reward messages and the prefabs it takes from the scene's prefab manager.
        static FlexiItemShopUI ItemShop(flexi_prefab_manager pm)
        {
            StorePrefabs(pm);
            Obj("weapon_preview_point", Obj("flexi_preview_obj(Clone)").transform);
            Add<FlexiGetItemsManager>("FlexiGetItemsManager").contents_reward = Obj("reward_contents");

            FlexiItemShopUI shop = Add<FlexiItemShopUI>("FlexiItemShopUI");
            Transform s = shop.transform;
            shop.contents_scope = Obj("shop_contents", s, typeof(contents_adv_map));
            shop.entry_attachment_prefab = Row<entry_shop_item>("entry_shop_item").gameObject;
            shop.weapon_upgrade_win = Obj("weapon_upgrade_win", s, typeof(FlexiItemUpgradeWin));
            shop.button_buy = StoreButton("button_buy", s, shop.push_button_buy);
            shop.button_purchase = StoreButton("button_purchase", s, shop.push_button_purchase);
            shop.button_equip = StoreButton("button_equip", s, shop.push_button_equip);
            shop.button_customize = StoreButton("button_customize", s, shop.show_customize_panel);
            shop.control_disabled_image = Obj("control_disabled_image", s);
            shop.control_disabled_image.SetActive(false);
            StoreButton("button_weapon", s, () => shop.set_shop_mode("weapon"));
            StoreButton("button_armor", s, () => shop.set_shop_mode("armor"));
            StoreButton("button_item", s, () => shop.set_shop_mode("item"));
            StoreButton("button_gem_shop", s, shop.show_gem_shop_panel);
            StoreButton("button_close_shop", s, shop.close_win);

            FlexiItemStatsWin stats = Add<FlexiItemStatsWin>("weapon_stats_win", s);
            stats.contents_root = Obj("stats_contents", stats.transform);
            stats.contents_root_upgrades = Obj("upgrade_contents", stats.transform);
            stats.prefab_entry = Row<entry_item_data>("entry_item_data").gameObject;
            stats.prefab_entry_upgrades = Row<entry_item_upgrade>("entry_item_upgrade", typeof(Image)).gameObject;
            shop.weapon_stats_win = Blank(stats);

            FlexiGemShopUI gems = Add<FlexiGemShopUI>("gem_shop_panel", s);
            gems.contents = Obj("gem_contents", gems.transform);
            shop.gem_shop_panel = gems.gameObject;
            shop.purchaser_comp = gems.gameObject.AddComponent<FlexiPurchaser>();
            shop.purchaser_comp.entry_gem_prefab = Row<EntryGemShop>("entry_gem_shop").gameObject;
            shop.purchase_panel_current_gem = Obj("purchase_panel_current_gem", gems.transform).AddComponent<Text>();
            StoreButton("button_restore", gems.transform, shop.push_button_restore);
            StoreButton("button_close_gem_shop", gems.transform, shop.close_gem_shop_panel);

            FlexiWeaponEditUI custom = Add<FlexiWeaponEditUI>("weapon_customize", s);
            custom.contents_scope = Obj("attachment_contents", custom.transform, typeof(contents_adv_map));
            custom.entry_attachment_prefab = Row<entry_attachment>("entry_attachment").gameObject;
            shop.weapon_customize_comp = custom;
            StoreButton("button_mount", custom.transform, custom.mount_current_entry);
            StoreButton("button_close_customize", custom.transform, custom.close_win);
            return Blank(shop);
        }

        // The prefabs and art the shop indexes: third-person weapon models with scope points, scopes, the soldier,
        // sentry gun and grenade previews, the reward message, sounds and icons.
        static void StorePrefabs(flexi_prefab_manager pm)
        {
            pm.weapon_attachment_prefabs = new GameObject[3];
            for (int i = 0; i < pm.weapon_attachment_prefabs.Length; i++) pm.weapon_attachment_prefabs[i] = Prefab("scope_" + i);
            pm.weapon_prefabs = new GameObject[24];
            for (int i = 0; i < pm.weapon_prefabs.Length; i++)
            {
                FlexiWeaponSkin skin = Obj("weapon_model_" + i, null, typeof(FlexiWeaponSkin)).GetComponent<FlexiWeaponSkin>();
                skin.attachment_pos = new Transform[3];
                for (int k = 0; k < 3; k++) skin.attachment_pos[k] = Obj("scope_pos_" + k, skin.transform).transform;
                skin.mesh_indices = new int[0];
                pm.weapon_prefabs[i] = Host.MakePrefab(Blank(skin).gameObject);
            }
            pm.object_prefabs = new GameObject[7];
            pm.object_prefabs[3] = Prefab("sentry_gun", typeof(sentry_gun_cs));
            pm.object_prefabs[6] = Host.MakePrefab(Avatar(Obj("soldier")).gameObject);
            pm.enemy_bullets = new GameObject[7];
            pm.enemy_bullets[6] = Prefab("grenade", typeof(Rigidbody));
            pm.gui_prefabs = new GameObject[7];
            pm.gui_prefabs[6] = Row<ammo_message_cs>("reward_message").gameObject;
            pm.sounds = new AudioClip[7];
            for (int i = 0; i < pm.sounds.Length; i++) pm.sounds[i] = Resources.Load<AudioClip>("se_" + i);
            Icons(pm);
        }

        // The icons flexi_prefab_manager hands out: the common ones and the scopes'.
        static void Icons(flexi_prefab_manager pm)
        {
            pm.common_icons = new Sprite[12];
            for (int i = 0; i < pm.common_icons.Length; i++) pm.common_icons[i] = Resources.Load<Sprite>("common_icon_" + i);
            pm.attachment_icons = new Sprite[3];
            for (int i = 0; i < pm.attachment_icons.Length; i++) pm.attachment_icons[i] = Resources.Load<Sprite>("attachment_icon_" + i);
        }

        // A button of the scene wired to its handler as the scene file wires it; --click <name>.click presses it.
        static GameObject StoreButton(string name, Transform parent, UnityAction onClick)
        {
            GameObject go = Obj(name, parent, typeof(Button), typeof(StoreButtonClick));
            go.GetComponent<Button>().onClick.AddListener(onClick);
            return go;
        }
    }

    // The event system's press of a scene button: runs what the scene wired to its onClick.
    public class StoreButtonClick : MonoBehaviour
    {
        void click()
        {
            GetComponent<Button>().onClick.Invoke();
        }
    }
}
