// The start's scene table: the multiplayer scenes (menu_lobby, multiplayer_menu, menu_dedicated_server), the objects each holds as its scene file would.
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void AddMultiplayer()
        {
            s_Table["menu_lobby"] = MenuLobby;
            s_Table["multiplayer_menu"] = MultiplayerMenu;
            s_Table["menu_dedicated_server"] = MenuDedicatedServer;
        }

        // The lobby: create_room.exec_create_server hosts a room with the form's mode and map (Barebones' create view
        // on the same object); menu_controller.goto_multiplayer_menu opens the server list, goto_menu_home goes back.
        static void MenuLobby()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            NetworkManagerObj();
            flexi_prefab_manager prefabs = Add<flexi_prefab_manager>("prefab_manager");
            prefabs.gui_prefabs = new GameObject[14];
            prefabs.gui_prefabs[7] = AsPrefab(Add<FlexiComOnOff>("entry_on_off"));
            prefabs.gui_prefabs[9] = AsPrefab(Add<FlexiComTextInput>("entry_text_input"));
            prefabs.gui_prefabs[10] = AsPrefab(Add<FlexiComSelect>("entry_select"));
            prefabs.gui_prefabs[13] = AsPrefab(Add<FlexiComButton>("entry_button"));
            FlexiCreateRoomUI room = Add<FlexiCreateRoomUI>("create_room");
            room.gameObject.AddComponent<Barebones.MasterServer.CreateGameView>();
            room.contents_general_grid = Obj("general_grid", room.transform).transform;
        }

        // The server list: MenuController.button_refresh lists the rooms, entry_server(Clone).button_select picks one,
        // MenuController.button_join joins it (or, with none picked, the server at FlexiMultiPlayerUtil.joinIP/joinPort),
        // MenuController.button_host hosts a room. A dedicated server starts its server here at once.
        static void MultiplayerMenu()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            NetworkManagerObj();
            MultiplayerMenuCs menu = Add<MultiplayerMenuCs>("MenuController");
            menu.contents_server_list = Obj("server_list", menu.transform, typeof(contents_adv_map)).transform;
            menu.status_text = Add<Text>("status", menu.transform);
            menu.entry_server_prefab = Row<EntryMultiplayServer>("entry_server").gameObject;
        }

        // The dedicated server's boot scene: reads -port -name -passwd -maxp -mapi -rule -mrot -nog, then multiplayer_menu.
        static void MenuDedicatedServer()
        {
            Add<FlexiSystemSetup>("system_setup");
            Add<hf_dedicated_server>("dedicated_server");
        }

        // The game's network manager (NetworkManager keeps the first across scenes; a later copy destroys itself), its
        // player avatar and the game scene it goes on to. The game scene's networked prefabs are registered by that scene.
        static void NetworkManagerObj()
        {
            FlexiNetworkManager manager = Add<FlexiNetworkManager>("network_manager");
            manager.onlineScene = MultiplayerMenuCs.GAME_SCENE;
            // the avatar has the player's body (FlexiDamageHandler's hits reach its owner through it)
            CapsuleCollider body = Obj("network_player", null, typeof(NetworkIdentity), typeof(NetworkTransform), typeof(CapsuleCollider)).GetComponent<CapsuleCollider>();
            body.height = 1.8f;
            body.radius = 0.4f;
            body.center = new Vector3(0f, 0.9f, 0f);
            manager.playerPrefab = Host.MakePrefab(Avatar(body.gameObject).gameObject);
        }
    }
}
