using System;
using System.Linq;

using UnityEngine; // < this script exists adjacent to the other unity target scripts because it was once in that set


[AddComponentMenu("Targeting/TargetService")]
public class TargetService : MonoBehaviour
{
    //
    // Fields (Inspector)
    //

    // The instanced object which is registered to the object pool service
    public GameObject[] IndicatorPrefabs;

    // Array of colors for each target code, determining the color of the mesh
    public TargetColor[] Colors;

    public Camera hud_camera; // hud cam to draw nametag UI
    public Camera main_camera; // The main render camera - used to parent HUD toobar camera
    public GameObject damage_ind_parent; // Ref to the empty that parents colliders in scene - once the first is found, this looks to that first instance, just to make HUD indicators easier to attach from other scripts.
    public GameObject prefab_damage_ind; // The prefab of a HUD icon for incoming damage on the player

    // If a target code is not represented in the Colors array, Default is used instead
    public Color Default = Color.white;

    /// <summary>
    /// Target and TargetIndicatorHud read this, so the service must awake before them. If several
    /// exist, the last Awake wins.
    /// </summary>
    public static TargetService Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    // Gets the color assigned to a target code, returns Default if none is found
    public Color GetColorFor(TargetCode code)
    {
        // Colors must not be null. For duplicate codes the first entry wins, and a missing code
        // gets Default.
        var entry = Colors.FirstOrDefault( o => o.Code == code );
        return entry == null ? Default : entry.Color;
    }

    // A color assignment for a target code, used to configure the Color array
    [Serializable]
    public class TargetColor
    {
        [SerializeField]
        public TargetCode Code;

        [SerializeField]
        public Color Color;
    }
}
