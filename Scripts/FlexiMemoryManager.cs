/*
 * Resets static state shared across scenes. Awake calls clear_static_vals, which nulls singleton
 * SP references, cached object lists and world data. It then unloads unused assets and forces a
 * garbage collection. On a network client, Awake also waits two seconds before Start loads the
 * next scene.
 */
using UnityEngine;

public class FlexiMemoryManager : MonoBehaviour {

	public FlexiMemoryManager() {
	}

	void Awake() {
		clear_static_vals ();

		if (FlexiNetworkManager.is_client ()) {
			// Sleep blocks Unity's main thread, so the whole game freezes for 2000 ms.
			System.Threading.Thread.Sleep (2000);
		}
	}

	// The loading scene goes on to the game scene once the previous scene's statics are cleared.
	void Start() {
		Application.LoadLevel ("flexitest");
	}

	public static void clear_static_vals() {
		FlexiNetworkManager.init_self_conn_id ();
		UserPlayer.local_player = null;
		FlexiGameController.preview_obj = null;
		FlexiGameController.satellite_objs = null;
		FlexiGameController.enemy_spawn_objs = null;
		FlexiGameController.player_spawn_objs = null;
		FlexiGameController.other_player_objs = null;
		FlexiObjectSpawn.blocks_3 = null;
		FlexiObjectSpawn.lights_3 = null;
		// The first field's chunks are dropped before the array itself; the guard avoids touching
		// a null array or empty first slot.
		if (MyWorld.flds != null && MyWorld.flds [0, 0] != null) {
			MyWorld.flds [0, 0].chunks = null;
		}
		MyWorld.flds = null;
		flexi_block_util.block_hps = null;
		FlexiPlanUtil.plan_area_objs = null;
		FlexiPerlinTerrain.perlins = null;
		FlexiDataPixel.pixel_defs = null;
        // Nulling the SP fields means no singleton from the previous scene is reached before the
        // new scene's objects set their own.
        FlexiMineController.SP = null;

		FlexiGameController.exist_zombie_objs = null;
		FlexiScoreManager.weapon_kills_dic = null;
		FlexiScoreManager.zombie_kills_dic = null;

        MineGameController.SP = null;
        FlexiPlanManager.SP = null;
        vp_FPSPlayer.SP = null;
        vp_FPSCamera.SP = null;
        FlexiTpsCamera.SP = null;
        flexi_camera_ray_cs.SP = null;
        ugui_ingame_menu.SP = null;
        FlexiAmmoView.SP = null;
        WeaponSwitcher.SP = null;
        FlexiHandWeapons.SP = null;
        FlexiGameController.SP = null;
        FlexiWeaponHandMove.SP = null;
        flexi_game_ui_cs.SP = null;
        FlexiScoreManager.SP = null;
        FlexiObjectSpawn.SP = null;
        FlexiMissionManager.SP = null;
        flexi_dynamic_cross.SP = null;
        FlexiMenuMap.SP = null;
        FlexiMapDescriptionUI.SP = null;
        FlexiBackgroundManager.SP = null;
        FlexiDotManager.SP = null;
        ui_team_scores.SP = null;
        FlexiDpadManager.SP = null;
        MobileMove.SP = null;
        FlexiBgmManager.SP = null;
        FlexiGemShopUI.SP = null;
        FlexiMenuBgmManager.SP = null;
        FlexiDamageArrowManager.SP = null;
        FlexiDetectionRadar.SP = null;
        FlexiBuffManager.SP = null;

        FPSPlayerNodeFm.playerList = null;
        MyWorld.work_blocks = null;
        TargetIndicatorHud.MainCamera = null;
        TargetIndicatorHud.HudCamera = null;

        ShopItem.pool_objs = null;
        ZombieInfo.pool_objs = null;

		// Runs last, after every reference above is nulled, so the released objects and assets can
		// be reclaimed.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
}
