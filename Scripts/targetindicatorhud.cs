using UnityEngine;

[AddComponentMenu("Targeting/TargetIndicatorHud")]
public class TargetIndicatorHud : TargetIndicator
{
    //
    // Fields (Inspector)
    //

    // If true, indicators which are behind the camera are positioned at the edge of the HUD
    public bool ShowIfBehind = false;

    //
    // Characteristics
    //

    private const float edge_offset = 0.1f;

    //
    // Properties (Private)
    //

    public static Camera MainCamera;

    public static Camera HudCamera;

    //
    // Methods
    //

    private void Awake()
    {
        if ( TargetService.Instance )
        {
            // The cameras are static and shared by every HUD indicator. The first Awake that finds
            // them sets them.
            if ( MainCamera == null )
                MainCamera = TargetService.Instance.main_camera;

            if ( HudCamera == null )
                HudCamera = TargetService.Instance.hud_camera;
        }
        else // TargetService is not in the scene, it's potential override Main Cam and HUD Cam assets
        {
            if ( MainCamera == null )
                MainCamera = Camera.main;

            if ( HudCamera == null )
            {
                var hudCamera = GameObject.FindGameObjectWithTag( "HudCamera" );
                if ( hudCamera == null ) { Debug.LogError( "Could not find HudCamera." ); }
                else { HudCamera = hudCamera.GetComponent<Camera>(); }
            }
        }
    }

    // If the indicator is behind the camera, and not set to ShowIfBehind, it is moved off-map.
    // Otherwise, if it's off-screen, it is pinned to the HUD in line with their direction and distance
    private void Update()
    {
        if ( VisibleVisual && TintColor == Color.green )
            VisibleVisual.SetActive( false ); // the green (friendly) one is always hidden

        if ( Target == null )
        {
            gameObject.SetActive( false );
            return;
        }

        // Viewport space is 0..1 across the screen and z is depth. hud_pos_offset lifts the marker
        // above the target's pivot.
        var pos = TargetService.Instance.main_camera.WorldToViewportPoint( Target.position + new Vector3(0.0f, hud_pos_offset, 0.0f) );

        if ( pos.z < 0 ) // Target is behind camera
        {
            if ( ShowIfBehind ) // match the edge of the view if looking behind the target
            {
                // Line through the screen centre (0.5, 0.5) and the point. A point behind the
                // camera projects mirrored, so it is pinned to the opposite edge.
                var m = ( pos.y - 0.5f ) / ( pos.x - 0.5f );
                var b = ( 0.5f ) - m * 0.5f;
                pos.x = ( pos.x > 0.5 ) ? edge_offset : 0.9f;
                pos.y = m * pos.x + b;
            }
            else // just throw it way off
            {
                // 2 is outside the 0..1 viewport, which puts the marker off-screen.
                pos.x = pos.y = 2f;
            }
        }
        else if ( pos.x > 0.9f || pos.x < edge_offset || pos.y > 0.9f || pos.y < edge_offset ) // indicator is outside the view... (and in front)
        {
            // Example: pos (1.4, 0.8) gives m = 0.333 and b = 0.333. x is clamped to 0.9, so y =
            // 0.633.
            var m = ( pos.y - 0.5f ) / ( pos.x - 0.5f );
            var b = 0.5f - m * 0.5f;

            if ( pos.x > 0.9f || pos.x < edge_offset || pos.z < 0f ) // vertical line intersection (right or left edge of screen)
            {
                pos.x = ( pos.x < 0.5 ) ? edge_offset : 0.9f;
                pos.y = m * pos.x + b;
            }
            else // horizontal line intersection (top or bottom edge of screen
            {
                pos.y = ( pos.y < 0.5 ) ? edge_offset : 0.9f;
                // When pos.x is exactly 0.5, m is infinite and x comes out NaN.
                pos.x = ( pos.y - b ) / m;
            }
        }

        // On NaN the marker keeps last frame's position.
        if ( !float.IsNaN( pos.x ) )
        {
            pos = HudCamera.ViewportToWorldPoint( pos );
            transform.localPosition = pos;
        }
    }
}
