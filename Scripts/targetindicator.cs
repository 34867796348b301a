using UnityEngine;

using UnityEngine.UI; // < Unity-native shortcut to handle the Text component of Health and for Level Icons

using System.Collections.Generic;

[AddComponentMenu("Targeting/TargetIndicator")]
public class TargetIndicator : MonoBehaviour
{
    //
    // Fields (Inspector)
    //

    // Is the indicator currently visible
    [HideInInspector]
    public bool IsVisible;

    [HideInInspector]
    public bool IsSelected;

    // The tint color which should be applied to the target
    [HideInInspector]
    public Color TintColor;

    [HideInInspector]
    public Color TextTintColor; // so that levels can have a default color

    [HideInInspector]
    public string TargetName;
    public bool is_focused;
    public bool show_always;
    public bool is_static_level_text;  // If "true", "level_text" will be replaced by "static_level_text"
                                      // This is currently true for control points and unchanging text is desired
    public bool is_control_point; // True if indicating a control point crystal, changes bar/level_text to progress/controlling faction

    // For selected state, if true, Visible & Discovered visuals are disabled, in favor of the selected visual
    public bool SelectHidesVisible = false;

    // List of materials that use the target's tint color
    public MeshRenderer[] Meshes;

    // If set, the target's name is shown in this object
    public Text TextMesh;

    // GameObjects representing the visibility states

    public GameObject VisibleVisual;

    public GameObject DiscoveredVisual;

    public GameObject SelectedVisual;

    public GameObject NameVisual;

    public GameObject HealthBar;

    public Image HealthBarImage;

    // The value, between 0 and 1, of the health to display
    [HideInInspector]
    public float health = 1f;
    public bool show_health = true;

    public GameObject LevelVisual;

    public Text LevelText;

    public Image LevelImage;

    public bool show_level = true;

    public string level_text = string.Empty;

    public string static_level_text = "O";
    public float hud_pos_offset = 1.9f; // y offset of hud indicator

    public Color control_color = Color.white;
    public Color progress_color = Color.white;

    //
    // Properties (Private)
    //

    // The transform on which the indicator will be placed
    [HideInInspector]
    public Transform Target { get; set; }

    // Tracks the previous visibility state
    protected bool WasVisible;

    //
    // Methods
    //

    protected virtual void OnEnable()
    {
        // Pooled indicators start with every visual off. Redraw switches on only what applies.
        if (NameVisual)
            NameVisual.SetActiveRecursively(false);

        if (VisibleVisual)
            VisibleVisual.SetActiveRecursively(false);

        if (DiscoveredVisual)
            DiscoveredVisual.SetActiveRecursively(false);

        if (SelectedVisual)
            SelectedVisual.SetActiveRecursively(false);

        if (HealthBar)
            HealthBar.SetActiveRecursively(false);

        if (LevelVisual)
            LevelVisual.SetActiveRecursively(false);
    }

    // When deactivated, any lingering visuals are shut off
    protected virtual void OnDisable()
    {
        // Clearing Target makes the HUD and map subclasses deactivate their GameObject on their
        // next update.
        WasVisible = IsVisible = IsSelected = false;

        if (NameVisual)
            NameVisual.SetActiveRecursively(false);

        if (VisibleVisual)
            VisibleVisual.SetActiveRecursively(false);

        if (DiscoveredVisual)
            DiscoveredVisual.SetActiveRecursively(false);

        if (SelectedVisual)
            SelectedVisual.SetActiveRecursively(false);

        if (HealthBar)
            HealthBar.SetActiveRecursively(false);

        if (LevelVisual)
            LevelVisual.SetActiveRecursively(false);

        Target = null;
    }

    // Configures the visibility of each visuals and the tint color
    public void Redraw()
    {
        bool wasVisible = WasVisible;

        // A name is shown only when TargetName is non-empty. show_always removes the need for
        // focus.
        if (NameVisual)
            if (show_always)
                NameVisual.SetActiveRecursively(IsVisible && !string.IsNullOrEmpty(TargetName));
            else
                NameVisual.SetActiveRecursively(IsVisible && is_focused && !string.IsNullOrEmpty(TargetName));

        if (SelectedVisual)
            SelectedVisual.SetActiveRecursively(IsSelected);

        // The else pairs with if (IsVisible): the visual shows while visible, otherwise only while
        // focused.
        if (VisibleVisual)
            if (IsVisible)
                VisibleVisual.SetActiveRecursively(true);
        else
            VisibleVisual.SetActiveRecursively(is_focused);

        // wasVisible was read from WasVisible at the top of Redraw, before it is updated
        // below.
        if (DiscoveredVisual)
            DiscoveredVisual.SetActiveRecursively(wasVisible || is_focused );

        if (show_level && LevelVisual)
        {

            // The static text overwrites level_text itself, so any text set later is replaced on
            // each Redraw.
            if (is_static_level_text)
            {
                level_text = static_level_text;
            }

            // LevelText must be assigned whenever LevelVisual is set and show_level is on.
            LevelText.text = level_text;

            if (show_always)
            {
                LevelVisual.SetActiveRecursively(IsVisible);
            }
            else
            {
                LevelVisual.SetActiveRecursively(IsVisible && is_focused);
            }
        }

        // That's your cue to add in the NPC's health:
        if (show_health && HealthBarImage)
        {
            // The health bar needs focus even with show_always. HealthBar must be set whenever
            // HealthBarImage is.
            HealthBar.SetActiveRecursively(IsVisible && is_focused);

            HealthBarImage.fillAmount = health;
        }

        WasVisible = IsVisible;

        if (TextMesh)
        {

            TextMesh.text = TargetName;
        }

        SetColor();
    }

    // Colors all the meshes of the indicator (except for the target's mesh)
    private void SetColor()
    {
        SetMeshColor(TintColor);
    }

    // Applies the color to the mesh
    private void SetMeshColor(Color color)
    {
        if (TextMesh)
        {
            // The name is white when a level is shown, otherwise the faction colour that Target
            // puts in TextTintColor.
            if (show_level)
            {
                TextMesh.color = Color.white;
            }
            else
            {
                TextMesh.color = TextTintColor; // to give each target a color
            }
        }


        // Meshes must not be null itself, but empty entries are skipped.
        for (int i = 0; i < Meshes.Length; i++)
        {
            if (Meshes[i])
            {
                // Both _TintColor and the main colour are set, so either kind of shader picks up
                // the tint. Reading .material gives each renderer its own copy.
                Meshes[i].material.SetColor("_TintColor", color);
                Meshes[i].material.color = color;
            }
        }

        // for control point health bar (slightly diff from LVL bar)
        if (is_control_point)
        {
            if (HealthBarImage) { HealthBarImage.color = progress_color; }
            if (LevelImage) { LevelImage.color = control_color; }
        }
        else if (LevelImage) { LevelImage.color = color; } // < clan color for normal lvl color
    }

    private static Color XorColor(Color color)
    {
        return new Color(1f - color.r, 1f - color.g, 1f - color.b);
    }
}
