// The start's scene table: "demo", the project's scene of test and demo scripts (the game never loads it): the NBT
// sample, the animation and animator demos, the sprite list test, the A* scan button, the particle holder, the spinning
// star and the camera script with its HeroCube.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void AddDemo()
        {
            s_Table["demo"] = Demo;
        }

        static void Demo()
        {
            Directory.CreateDirectory("app_data"); // NbtTest writes app_data/alex2.nbt beside the project
            Add<NbtTest>("nbt_test");
            Add<AnimationEventTest>("animation_event_test").prefab = Prefab("particle");
            Add<MaterialAnimation>("material_animation");
            Add<ProceduralSkinnedMesh>("procedural_skinned_mesh");
            Add<ResponseCurveTest>("response_curve_test");
            Obj("animator_rig", null, typeof(Animator), typeof(Rigidbody), typeof(lordevan_animation_test));
            Obj("animator_rig_p", null, typeof(Animator), typeof(lordevan_animation_test_p)).GetComponent<lordevan_animation_test_p>().rib_obj = Obj("rib");
            ugui_test_cont sprites = Blank(Add<ugui_test_cont>("ugui_test"));
            sprites.contents_map = Obj("contents_map", sprites.transform);
            sprites.entry_map_prefab = SpriteRow();
            Obj("astar", null, typeof(AstarPath), typeof(test_button));
            Obj("particles", null, typeof(ParticleSystem), typeof(uv_particle));
            // the look, rotate and platform helpers that no object of the game's scenes implies: a fixed look, three
            // spinners (one turns an object that keeps its world rotation), an object removed at its start on Android, a location point
            Obj("look_direction", null, typeof(flexi_look_direction)).GetComponent<flexi_look_direction>().x_rot = 90f;
            Obj("global_rotation", Obj("turning", null, typeof(FlexiRotateY)).transform, typeof(inv_global_rotation));
            Obj("spinner", null, typeof(rotate_y));
            Add<flexi_rotate>("rotate").rot_x = 1f;
            Obj("android_only", null, typeof(flexi_destroy_android));
            flexi_location_point point = Add<flexi_location_point>("location_point");
            point.location_id = 1;
            point.location_name = "base";
            Add<BlackStarScript>("black_star");
            Obj("HeroCube");
            Add<CameraScript>("camera");
        }

        // A row of the sprite list: a button that passes its text to the list's flexi_click; --click
        // "ugui_test/contents_map/#k.click" presses the k-th.
        static GameObject SpriteRow()
        {
            GameObject row = Obj("entry_map", null, typeof(Button), typeof(StoreButtonClick), typeof(SpriteRowText));
            Obj("text", row.transform, typeof(Text)).GetComponent<Text>().text = "terrain";
            row.GetComponent<Button>().onClick.AddListener(row.GetComponent<SpriteRowText>().send_text);
            return Host.MakePrefab(row);
        }
    }

    // What the sprite list's row button is wired to: the list's flexi_click with the row's text.
    public class SpriteRowText : MonoBehaviour
    {
        public void send_text()
        {
            GetComponentInParent<ugui_test_cont>().flexi_click(GetComponentInChildren<Text>().text);
        }
    }
}
