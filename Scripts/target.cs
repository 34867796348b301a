using UnityEngine.Networking;
using UnityEngine;

[AddComponentMenu("Targeting/Target")]
public class Target : NetworkBehaviour
{
    //
    // Fields (Inspector)
    //

    // The value, between 0 and 1, of the health to display
    public float health = 1f;

    // The text to display, when only display if the TargetIndicatorStatus has is_control_point set
    public string level_text = string.Empty;

    public bool show_health = true;
    public bool show_level = true;
    public string static_level_text = "O"; // for the static text of control points
    public Color TextTintColor = Color.white;
    public float hud_pos_offset = 1.9f; // y offset of hud indicator

    public Color control_color = Color.white;
    public Color progress_color = Color.white;

    //
    // Properties (Private)
    //

    // Array of index into an array of instances, for each indicator type (for each factions: friendly/hostile/self/map etc.)
    protected TargetIndicator[] Instances;
    
    // Target code describes kind of object: development/friendly/hostile/etc.
    public TargetCode Code;

    [SyncVar]
    public string TargetName;

    // Counters for different states of visibility
    [HideInInspector]
    public int StealthCounter;
    [HideInInspector]
    public int ScanCounter;
    public int SelectCounter;

    public GameObject[] fabs;
    public bool show_always; // Determines whether the target (name+health?) is shown without scanning/selecting(?)
    public bool is_static_level_text; // If "true", "level_text" will be replaced by "static_level_text"
                                      // This is currently true for control points and unchanging text is desired
    public bool is_control_point; // True if indicating a control point crystal, changes bar/level_text to progress/controlling faction
                                  // Should be "control_point" but name unchanged because the inspector behaves strangely

    //
    // Methods
    //

    // Grabs a resource from the object pool and places it at a child of this transform,
    // then caches the Instance so future updates can quickly find its material
    //
    // Disabled indicators are left allocated for speed
    //
    // p_i: If -1, instantiate all prefabs.  Otherwise instantiate only the indicator of the specified type.
    public void OnEnable()
    {
        // Instance is assigned in TargetService.Awake. If this Target enables before that, no
        // indicators are built and Instances stays null.
        if (TargetService.Instance == null)
        {
            Debug.Log("TargetService not found. Check execution order.");
            return;
        }

        fabs = TargetService.Instance.IndicatorPrefabs;
        init_instances(-1);

        // Environment targets are focused straight away, so their name and level show without any
        // scan or selection.
        if(Code == TargetCode.Environment)
        {
            target_hud_time = target_hud_duration;
            set_focus();
            Redraw(-1);
        }
        else
        {
            Redraw(-1);
        }
    }


    /// <summary>
    /// Takes one pooled indicator per prefab and copies this target's display settings onto it. A
    /// p_i of -1 fills every slot, and each call allocates a fresh Instances array.
    /// </summary>
    public void init_instances(int p_i)
    {
        var defaultColor = TargetService.Instance.GetColorFor(Code);
        Instances = new TargetIndicator[fabs.Length];
        for (int i = 0; i < fabs.Length; ++i)
        {
            if( i != p_i && p_i != -1) { break; }
            // For Self the loop stops at index 1, so slots from 1 up stay null. clear_indicators,
            // set_focus and no_focus all skip null slots.
            if( i == 1 && Code == TargetCode.Self ) { break; } // < no name for crosshair recticle (very annoying)

            var inst = ObjectPoolService.Instance.GetNext(fabs[i], true);
            Instances[i] = inst.GetComponent<TargetIndicator>();
            Instances[i].Target = transform;
            Instances[i].show_always = show_always;
            Instances[i].show_health = show_health;
            Instances[i].show_level = show_level;
            Instances[i].is_static_level_text = is_static_level_text;
            Instances[i].static_level_text = static_level_text;
            // Text tint is the faction colour from TargetService, not this component's
            // TextTintColor field.
            Instances[i].TextTintColor = defaultColor;
            Instances[i].is_control_point = is_control_point;
            Instances[i].control_color = control_color;
            Instances[i].progress_color = progress_color;
            Instances[i].hud_pos_offset = hud_pos_offset;
            Instances[i].enabled = true;
        }

        // Paired with the Unsubscribe in clear_indicators.
        ObjectMessage<TargetMessage>.Subscribe(gameObject, OnTarget);
    }


    // If the gameobject is deactivated, uninitialize all indicator instances
    private void OnDisable()
    {
        clear_indicators();
    }


    public void clear_indicators()
    {
        if (Instances == null || ObjectPoolService.Instance == null)
        {
            return;
        }
        for (int i = 0; i < Instances.Length; i++)
        {
            if (Instances[i] == null)
            {
                continue;
            }
            // Indicators are reset before Recycle so a pooled one does not carry focus or
            // show_always into its next target.
            Instances[i].show_always = show_always;
            Instances[i].enabled = false;
            Instances[i].is_focused = false;
            ObjectPoolService.Instance.Recycle(Instances[i].gameObject);
        }
        
        // A null array is what makes exec_activate_target rebuild through OnEnable.
        Instances = null;
        ObjectMessage<TargetMessage>.Unsubscribe(gameObject, OnTarget);
    }

    // Updates counters based on TargetMessage sent as the object enters/exits scan/stealth/selected state
    private void OnTarget(TargetMessage m)
    {
        // Counters are running sums of message deltas, so enters and exits must balance. Two
        // overlapping selectors each sending Selected = 1 give 2. After one exits it is 1, and the
        // target still shows as selected.
        StealthCounter += m.Stealth;
        ScanCounter += m.Scan;
        SelectCounter += m.Selected;

        Redraw(-1);
    }


    // Allows other game objects (with a reference to this script) to update the target's health
    // - display label bar
    public void set_target_health(float p_health)
    {
        health = p_health;
        Redraw(-1);
    }


    // Allows other game objects (with a reference to this script) to update the target's level_text
    // - Currently unused other than control point capture-ratio based number
    public void set_target_level_text(string p_level_text)
    {
        level_text = p_level_text;
        Redraw(-1);
    }


    public void set_control_color(Color p_color)
    {
        control_color = p_color;
        Redraw(-1);
    }


    public void set_progress_color(Color p_color)
    {
        progress_color = p_color;
        Redraw(-1);
    }


    /// <summary>
    /// Already-focused indicators are skipped so repeated activations do not redraw them again.
    /// </summary>
    public void set_focus()
    {
        if (Instances != null)
        {
            for (int i = 0; i < Instances.Length; i++)
            {
                if (Instances[i] == null || Instances[i].is_focused)
                {
                    continue;
                }

                Instances[i].is_focused = true;
                Instances[i].Redraw();
            }
        }
    }


    public void no_focus()
    {
        if (Instances != null)
        {
            for (int i = 0; i < Instances.Length; i++)
            {
                if (Instances[i] == null || !Instances[i].is_focused)
                {
                    continue;
                }

                // show_always is re-applied from the target before focus is dropped.
                Instances[i].show_always = show_always;
                Instances[i].is_focused = false;
                Instances[i].Redraw();
            }
        }
    }


    /// <summary>
    /// A p_i of -1 redraws every slot. Only slot 1 receives health and level text.
    /// </summary>
    [ContextMenu("Redraw")]
    public void Redraw( int p_i = -1 )
    {
        var color = TargetService.Instance.GetColorFor(Code);

        if (Instances != null)
        {
            for (int i = 0; i < Instances.Length; ++i)
            {
                if( i != p_i && p_i != -1) { break; }

                // In PvP the slot 0 marker of a hostile is hidden but still tinted, and the other
                // slots are still drawn.
                if ( i == 0 && Code == TargetCode.Hostile && FlexiGameMode.is_pvp_mode() )
                {
                    Instances[i].IsVisible = false;
                    Instances[i].TintColor = color;
                    continue;
                }
                else if( i == 1 && Code == TargetCode.Self ) { break; } // no name for crosshair recticle (very annoying)

                Instances[i].IsVisible = true;
                Instances[i].IsSelected = SelectCounter > 0;
                Instances[i].TintColor = color;
                if (is_control_point)
                {
                    Instances[i].control_color = control_color;
                    Instances[i].progress_color = progress_color;
                }
                Instances[i].TargetName = TargetName;
                if (i == 1)
                {
                    Instances[i].health = health;
                    Instances[i].level_text = level_text;
                }
                Instances[i].Redraw();
            }
        }

        // Runs even when Instances is null. It reaches this object and all its children, such as
        // TargetMeshPainter, and objects without SetMeshColor are ignored.
        BroadcastMessage("SetMeshColor", color, SendMessageOptions.DontRequireReceiver);
    }


    // Allows the Target itself to deactivate its HUD element after a delay, kind of a self-healing mechanism.
    void LateUpdate()
    {
        manage_target_hud_time();
    }


    /// <summary>
    /// Seconds of focus left. Once it reaches zero, deactivate_target runs every frame, which costs
    /// little because no_focus skips unfocused indicators.
    /// </summary>
    private float target_hud_time;
    private float target_hud_duration = 2.0f;
    private float last_activated_time;


    private void manage_target_hud_time()
    {
        if ( target_hud_time > 0.0f )
        {
            target_hud_time -= Time.deltaTime;
        }
        else
        {
            deactivate_target();
        }
    }


    // Called by the hot-spot collider's OnTriggerEnter event
    private void activate_target()
    {
        // Activations within 0.3 s of the last are dropped. Clicks at 10.0 and 10.2 activate once,
        // and a third at 10.35 activates again.
        if (Time.time - last_activated_time < 0.3f ) {return;} // keep track of double-clicks (and triple-clicks)
        last_activated_time = Time.time;

        exec_activate_target();

        if( FlexiGameMode.is_pvp_mode() )
        {
            // In PvP, friendly activations stay local.
            if( Code == TargetCode.Friendly ) {return;}

            // A ClientRpc can only be invoked on the server. Clients relay the target's netId
            // through the local player's component instead.
            if( FlexiNetworkManager.is_server() )
            {
                RpcActivateTarget();
            }
            else
            {
                vp_FPSPlayer.SP.self_mesh_comp.RelayActivateTarget( this.netId );
            }
        }
    }


    /// <summary>
    /// Server path for a relayed activation: show it here, then tell the clients.
    /// </summary>
    private void command_activate_target()
    {
        exec_activate_target();
        RpcActivateTarget();
    }


    [ClientRpc]
    private void RpcActivateTarget()
    {
        if (HandOff(nameof(RpcActivateTarget))) return;
        // The server already ran exec_activate_target before sending the RPC. A host is both
        // server and client, so this keeps it from running twice.
        if( FlexiNetworkManager.is_server() ) {return;}
        exec_activate_target();
    }


    private void exec_activate_target()
    {
        // Instances is null after OnDisable or clear_indicators, so indicators are rebuilt before
        // being focused.
        if( Instances == null ) { OnEnable(); }

        // Restarts the countdown at target_hud_duration (2 s).
        target_hud_time = target_hud_duration;
        set_target_level_text( level_text ); // for some reason the text gets cleared
        set_focus();
        Redraw(-1);
    }


    public void deactivate_target()
    {
        // show_always targets keep their focus and are never timed out.
        if( show_always ) { return; }

        target_hud_time = 0.0f;
        no_focus();
    }
}
