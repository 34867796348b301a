/*
 * Runs the local first-person player: it reads input, moves the controller, and handles zoom,
 * firing, reloading, crouching, health, death, respawn, the spawn shield and getting into titans,
 * cars and trucks. Update handles jump landing, the shield countdown, movement, crouch, zoom and
 * reload input, and a throttled network send of camera pitch. LateUpdate then pins the player to a
 * vehicle seat and handles fire and boarding input. Animation and network calls go to
 * control_mesh_comp, which is the player's own mesh except while riding a titan. Most actions
 * branch three ways: a local game calls the mesh directly, a server sends Rpc calls and a client
 * sends Cmd calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;

// This MonoBehaviour for the player character.
[RequireComponent(typeof(vp_FPSController))]
public class vp_FPSPlayer : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awakened instance; other objects, and reply_get_into_titan
	/// itself, reach the player through it.
	/// </summary>
	public static vp_FPSPlayer SP;

	public vp_FPSCamera Camera = null; // useful to be able to access e.g. FPSCamera from the player object
	public vp_FPSController Controller = null; // useful to be able to access e.g. FPSController from the player object
	public Camera m_hand_camera;
	protected vp_Timer m_ReenableWeaponStatesTimer = null;
	protected vp_Timer m_DoneReloadingTimer = null;
	/// <summary>
	/// Kept within 0..100 by the clamp in Cure and the Max in rpc_damage; it is cast to float for
	/// every comparison and sent to the gauge as health / 100.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_Health;
	/// <summary>
	/// is_reload is set by StartReload and cleared only by reload_anim_done; while it is true
	/// InputFire returns at once and InputReload calls Reload every frame.
	/// </summary>
	public bool is_reload;
	/// <summary>
	/// Set when a fire attempt finds the magazine empty, and cleared by the next attempt that finds
	/// ammo.
	/// </summary>
	public bool is_dry;
	/// <summary>
	/// Set by StartReload and cleared when a shot is fired, so it stays true after is_reload has
	/// gone false until the next shot.
	/// </summary>
	public bool is_reloading;

	public GameObject hand_camera_obj;
	public Vector3 zoom_pos;
	/// <summary>
	/// Copied from the shop item in SetWeaponMesh; when it is 0, scope show and hide still halve
	/// and double sensitivity and acceleration but change no field of view.
	/// </summary>
	public int can_zoom;

	public GameObject sniper_scope_obj;

	private AudioSource audio_comp;
	public AudioClip damage_sound;
	public AudioClip no_damage_sound;
	public AudioClip titan_damage_sound;
	public AudioClip death_sound;
	public AudioClip ammo_sound;
	public AudioClip item_sound;
	public AudioClip dash_sound;

	public GameObject titan_health_gauge_obj;
	public GameObject prefab_just_burning;
	public bool is_pause;

	protected bool m_LockCursor = true;
	/// <summary>
	/// Stays -1 until set_team_id is called; Damage passes it to the damage filter for non-RPC
	/// hits.
	/// </summary>
	private int team_id = -1;

	/// <summary>
	/// Adds up deltaTime so the pitch Cmd goes out once 0.303 s have passed, roughly 3.3 times a
	/// second, instead of every frame.
	/// </summary>
	private float next_rpc_time;

	public GameObject self_mesh_obj;
	public OtherPlayerController self_mesh_comp;
	/// <summary>
	/// Receives the dash, crouch, jump, reload and pitch calls; get_into_titan points it at a
	/// titan's own mesh controller and get_off_titan points it back at self_mesh_comp.
	/// </summary>
	public OtherPlayerController control_mesh_comp;

	private Vector3 self_mesh_local_pos;
	
	private GameObject invisible_self_mesh;

	public bool is_riding_titan;
	public GameObject selected_titan_obj;
	public TitanController titan_comp;
	/// <summary>
	/// Holds TYPE_NONE on foot; is_vehicle_shoot, is_riding_vehicle and the weapon-mode checks all
	/// read it.
	/// </summary>
	public int riding_titan_type;

	public GameObject player_health_obj;
	public GameObject titan_ride_button_obj;
	public RectTransform button_crouch;
	public bool is_ready_go;
	/// <summary>
	/// While true, InputWalk calls MoveBack every frame as if Back were held; start_brake and
	/// end_brake switch it.
	/// </summary>
	private bool is_braking;

	/// <summary>
	/// Passes the team on to the mesh as well, so the mesh carries the same team as the player.
	/// </summary>
	public void set_team_id(int p_team_id){
		team_id = p_team_id;
		self_mesh_comp.set_player_team_id(p_team_id);
	}

	public int get_team_id(){
		return team_id;
	}

	/// <summary>
	/// Changes only the field; Update copies it to Screen.lockCursor, so the cursor takes the new
	/// state on the next frame.
	/// </summary>
	public void unlock_cursor(){
		m_LockCursor = false;
	}

	public void lock_cursor(){
		m_LockCursor = true;
	}

	private bool is_local_fall_death;
	private Transform riding_transform;
	private int respawn_counter;
	public float zoom_fov = 60;

	/// <summary>
	/// Filled from Camera.Weapons in Start. Availability is tested by GameObject membership, so an
	/// ID counts as available only while its weapon object is in this list.
	/// </summary>
	protected List<GameObject> m_AvailableWeapons = new List<GameObject>(); // a list of currently available weapons preventing runtime list allocation

	//--------------------------------------------------------------------
	public bool LockCursor
	{
		get
		{
			return m_LockCursor;
		}
		// The setter writes the cursor lock at once, and Update writes it again every frame from
		// the field.
		set
		{
			m_LockCursor = value;
			Screen.lockCursor = value;
		}
	}


	//--------------------------------------------------------------------
	// makes it easy to access the current weapon in external scripts
	public vp_FPSWeapon CurrentWeapon
	{

		get
		{
			return Camera.CurrentWeapon;
		}

	}


	//--------------------------------------------------------------------
	// makes it easy to access the current weapon ID in external scripts
	public int CurrentWeaponID
	{
		get
		{
			return Camera.CurrentWeaponID;
		}

	}


	//--------------------------------------------------------------------
	// makes it easy to access the current shooter in external scripts
	public vp_FPSShooter CurrentShooter
	{
		get
		{
			return Camera.CurrentShooter;
		}

	}
	
	/// <summary>
	/// Weapon IDs run from 1 to this count and index Camera.Weapons at ID - 1; ID 0 stands for no
	/// weapon.
	/// </summary>
	public int WeaponCount
	{
		get{
			return Camera.Weapons.Count;
		}
		
	}
	//--------------------------------------------------------------------
	void Awake()
	{
		SP = this;
		
		m_Health = 100f;
		
		// These objects are looked up by name, so each must exist in the scene at Awake; if Find
		// returns null, the next call on it throws.
		titan_health_gauge_obj = GameObject.Find("ugui_titan_health");
		titan_health_gauge_obj.SendMessage("set_player_name", "ARMOR", SendMessageOptions.DontRequireReceiver);
		titan_health_gauge_obj.SendMessage("set_player_color", Color.blue, SendMessageOptions.DontRequireReceiver);
		
		hand_camera_obj = GameObject.Find("HUDCAMERA_zombie");
		m_hand_camera = hand_camera_obj.gameObject.GetComponent<Camera>();
		
		// The scene mesh found here can later be destroyed and replaced by set_remote_mesh.
		self_mesh_obj = GameObject.Find("SelfMesh");
		self_mesh_comp = self_mesh_obj.GetComponent<OtherPlayerController>();
		control_mesh_comp = self_mesh_comp;
		
		self_mesh_local_pos = self_mesh_obj.transform.localPosition;
		is_pause = false;
		// Camera and Controller are assigned here, which overrides any inspector value;
		// RequireComponent keeps the controller present.
		Camera = this.gameObject.GetComponentInChildren<vp_FPSCamera>();
		Controller = this.gameObject.GetComponent<vp_FPSController>();
		if(sniper_scope_obj){
			sniper_scope_obj.SetActive(false);
		}
		
		audio_comp = GetComponent<AudioSource>();

		Target target = GetComponent<Target>();
		// The stored name is cut to its first 10 characters, so a 15-character name keeps
		// characters 1 to 10.
		string p_name = FlexiDataManager.road_string("PlayerName", "Player");
		if(p_name.Length > 10){
			p_name = p_name.Substring(0, 10);
		}
		target.TargetName =  p_name;
		is_ready_go = false;
		is_braking = false;
		last_wall_damage_time = 0f;
		last_cure_time = 0f;
		
        // Armor is read once here, so rpc_damage goes on using this value even if the shop armor
        // changes later.
        armor_defence = ShopItem.GetArmorDefence();
		is_local_fall_death = false;
		riding_titan_type = TitanController.TYPE_NONE;
	}
	
	private void Start(){
		// The titan gauge and ride button start hidden; set_selected_titan and get_into_titan show
		// them when needed.
		titan_health_gauge_obj.SetActive(false);
		titan_ride_button_obj.SetActive(false);
		
		local_change_skin();
		is_fire = false;
		// Copies the camera's weapon list, so every weapon starts out available; the camera's list
		// has to be populated before Start runs.
		foreach(GameObject obj in Camera.Weapons){
			m_AvailableWeapons.Add(obj);
		}
		// Selects weapon 3 whenever any weapon exists; SetWeapon returns false and switches
		// nothing if ID 3 is out of range or unavailable.
		if(WeaponCount > 0){
			Camera.SetWeapon(3);
		}
	}

  /// <summary>
  /// Swaps the scene mesh for a networked one: the old object is destroyed, the new one is flagged
  /// as local, and animation calls go back to it.
  /// </summary>
  public void set_remote_mesh(GameObject p_obj){
		Destroy(self_mesh_obj);
		self_mesh_obj = p_obj;
		self_mesh_comp = p_obj.GetComponent<OtherPlayerController>();
		self_mesh_comp.is_local_mesh = true;
		control_mesh_comp = self_mesh_comp;
	}

	/// <summary>
	/// A local game applies skin and cloak directly. Online, they go through Cmd calls only if the
	/// mesh has a NetworkIdentity; the hand weapons are refreshed either way.
	/// </summary>
	public void local_change_skin(){
		if(FlexiNetworkManager.is_local_game()){
			self_mesh_comp.change_skin(FmStatSharp.player_skin_ind);
			self_mesh_comp.ChangePlayerCloak(ShopItem.GetCloakInd());
		}else if(self_mesh_obj.GetComponent<NetworkIdentity>() != null){
			self_mesh_comp.CmdChangePlayerSkin(FmStatSharp.player_skin_ind);
			self_mesh_comp.CmdChangePlayerCloak(ShopItem.GetCloakInd());
			self_mesh_comp.CmdChangePlayerName(FlexiMineController.SP.playerName);
		}
		FlexiHandWeapons.SP.change_skin_by_current_val();
	}
	
	private void Update(){
		// Jump landing is checked before the early return below, so it still runs while time is
		// stopped or movement is blocked.
		Screen.lockCursor = LockCursor;
		manage_jumping();
		// A zero time scale or the no-move flag skips the shield countdown, all input and the
		// pitch sync for this frame.
		if(Time.timeScale == 0f || FmStatSharp.is_player_no_move){
			return;
		}
		check_shield();
		
		// Movement, zoom, reload and accuracy input run only while the player is unpaused and
		// alive.
		if(!is_pause && (float)m_Health > 0){
		  InputWalk();
		  InputRun();
		  InputJump();
		  InputCrouch();
		  InputZoom();
		  InputReload();
		  update_accuracy();
		}
		
		// Online and not dedicated, the local pitch goes to the server through the throttled Cmd;
		// the line after the block updates the local mesh with the world pitch every frame.
		if(!FlexiNetworkManager.is_local_game() && !FmStatSharp.is_dedicated){
			next_rpc_time += Time.deltaTime;
	    if(next_rpc_time >= 0.303f){
				control_mesh_comp.CmdSetAxis(this.Camera.transform.localEulerAngles.x);
				next_rpc_time = 0f;
			}
		}
		
		control_mesh_comp.set_axis(this.Camera.transform.eulerAngles.x);
	}

	private void set_yaw(float p_yaw){
		Camera.SetYaw(p_yaw);
	}
	
	private void LateUpdate(){
		// Seats in cars and trucks set riding_transform; copying its pose in LateUpdate, after
		// movement in Update, keeps the player on the seat.
		if(riding_transform != null){
			this.transform.position = riding_transform.position;
			this.transform.rotation = riding_transform.rotation;
		}
		// Firing and boarding input run here, after movement and seat placement for this frame.
		if(!is_pause && (float)m_Health > 0){
			InputFire();
			InputRindingTitan();
		}
	}

	public void pause_player(){
		is_pause = true;
	}
	
	public void pause_off_player(){
		is_pause = false;
	}
	
	/// <summary>
	/// Cleared by every frame with fire input and set again on release, so reloading an empty
	/// magazine automatically needs a fresh press of the trigger.
	/// </summary>
	public bool is_release = true;

	/// <summary>
	/// Sets the flag for one frame only, since InputRindingTitan clears it at the end of each call;
	/// a held UI button has to call this every frame, or the next frame counts as a release.
	/// </summary>
	public void button_titan(){
		if(selected_titan_obj != null){
			is_pushing_titan_button = true;
		}
	}
	
	/// <summary>
	/// Gets on or off at once, with no one-second hold, and always asks for the pilot seat; it is
	/// ignored while the item slots are shown.
	/// </summary>
	public void button_titan2(){
		if(FmStatSharp.is_item_slots_disp){
			return;
		}
		if(is_riding_titan){
			get_off_titan();
		}else{
			get_into_titan(TitanController.POS_PILOT);
		}
	}
	
	protected void InputRindingTitan(){
		// riding_titan_time measures time since boarding, and the one-second button exit check
		// below uses it. Keys F1 to F6 ask for seats 0 to 5.
		if(is_riding_titan){
			riding_titan_time += Time.deltaTime;
			
			if(Input.GetKeyUp(KeyCode.F1)){
				change_vehicle_seat(0);
			
			}else if(Input.GetKeyUp(KeyCode.F2)){
				change_vehicle_seat(1);

			}else if(Input.GetKeyUp(KeyCode.F3)){
				change_vehicle_seat(2);

			}else if(Input.GetKeyUp(KeyCode.F4)){
				change_vehicle_seat(3);
			
			}else if(Input.GetKeyUp(KeyCode.F5)){
				change_vehicle_seat(4);
			
			}else if(Input.GetKeyUp(KeyCode.F6)){
				change_vehicle_seat(5);
			}
		}
		
		if(is_riding_process){
			manage_riding_process();
		}
		
		// A press is either V going down or the UI button's rising edge, judged from this frame
		// and the last. Riding, the button gets off only after 1 s aboard, while V gets off at
		// once. On foot, a press starts the hold process; the progress circle appears only if a
		// titan is selected.
		if(Input.GetKeyDown(KeyCode.V) || (!pre_pushing_titan_button && is_pushing_titan_button)){
			if(is_riding_titan){
				if(is_pushing_titan_button){
					if(riding_titan_time >= 1f){
						get_off_titan();
					}
				}else{
					get_off_titan();
				}
			
			}else{
				if(selected_titan_obj != null){
					flexi_game_ui_cs.SP.show_progress_circle();
				}
				is_riding_process = true;
			}
		}
		
		// A release of V or of the button ends the hold. On non-mobile platforms the hold also
		// ends in any frame where V is not down.
		if(Input.GetKeyUp(KeyCode.V) || (pre_pushing_titan_button && !is_pushing_titan_button)){
			terminate_riding_process();
		}else if(is_riding_process && !FmStatSharp.isMobile){
	    if(!Input.GetKey(KeyCode.V)){
				terminate_riding_process();
			}
		}
    // Saves this frame's button state for edge detection, then clears it so the button must signal
    // again next frame.
    if(is_pushing_titan_button){
			pre_pushing_titan_button = true;
		}else{
			pre_pushing_titan_button = false;
		}
		is_pushing_titan_button = false;
	}
	
	private float riding_titan_counter;
	private bool is_riding_process;

	/// <summary>
	/// When 1 s of hold is reached: a titan is boarded in the first seat get_available_seat_index
	/// returns, directly in a local game or on the server. A client sends a request and boards
	/// later in reply_get_into_titan. An NPC opens the item shop in edit mode instead. A seat index
	/// of -1 is turned away by get_into_titan.
	/// </summary>
	private void manage_riding_process(){
		riding_titan_counter += Time.deltaTime;
		if(riding_titan_counter >= 1){
			if(selected_titan_obj != null){
				TitanController titan_comp = selected_titan_obj.GetComponent<TitanController>();
				
				if(titan_comp != null){
					if(FlexiNetworkManager.is_local_game()){
						get_into_titan(titan_comp.get_available_seat_index());
					}else if(FlexiNetworkManager.is_server()){
						if(titan_comp.titan_type == TitanController.TYPE_TITAN){
							get_into_titan(titan_comp.get_available_seat_index());
						}else{
							get_into_titan(titan_comp.get_available_seat_index());
						}
					}else{
				    self_mesh_comp.CmdRequestGetIntoTitan(FlexiNetworkManager.get_default_owner(), selected_titan_obj.GetComponent<NetworkIdentity>().netId);
				  }
					terminate_riding_process();
					return;
				}
				NpcController npc_comp = selected_titan_obj.GetComponent<NpcController>();
				
				if(npc_comp != null){
					flexi_game_ui_cs.SP.goto_edit_mode();
					FlexiItemShopUI.SP.gameObject.SetActive(true);
					FlexiItemShopUI.SP.open_win();
				}
      
			}
      terminate_riding_process();
		}
	}
	
	/// <summary>
	/// Hides the circle only if a hold was running, then resets the hold state, so calling it with
	/// no hold in progress is harmless.
	/// </summary>
	protected void terminate_riding_process(){
		if(is_riding_process){
			flexi_game_ui_cs.SP.hide_progress_circle();
		}
		is_riding_process = false;
		riding_titan_counter = 0;
	}

	public void ready_go(){
		is_ready_go = true;
	}

	private bool is_pushing_titan_button;
	private bool pre_pushing_titan_button;
	
	private float riding_titan_time;
	

	//--------------------------------------------------------------------
	protected void InputWalk()
	{
		// Named bindings come from cInput; vertical movement uses the V and Q keys directly.
		if (cInput.GetKey("Forward"))
			Controller.MoveForward();

		if (cInput.GetKey("Back") || is_braking)
			Controller.MoveBack();

		if (cInput.GetKey("Left"))
			Controller.MoveLeft();

		if (cInput.GetKey("Right"))
			Controller.MoveRight();
		
		
		if (Input.GetKey(KeyCode.V))
			Controller.MoveUp();
		
		if (Input.GetKey(KeyCode.Q))
			Controller.MoveDown();
	}

	public void start_brake(){
		is_braking = true;
	}

	public void end_brake(){
		is_braking = false;
	}

	//--------------------------------------------------------------------
	protected void InputRun()
	{
    // Shift only sets or clears the dash reservation; the dash itself starts through start_dash,
    // and releasing Shift ends it.
    if(Input.GetKeyDown(KeyCode.LeftShift)){
		  is_dash_reserved = true;
    }
	  
    if(Input.GetKeyUp(KeyCode.LeftShift)){
		  is_dash_reserved = false;
	    end_dash();
    }
	}

	public bool is_dash;
	public bool is_dash_reserved;
	
	/// <summary>
	/// start_dash and end_dash update the flag, the mesh animation and the weapon hand movement
	/// together, so all three stay in step.
	/// </summary>
	public void start_dash(){
		is_dash = true;
		control_mesh_comp.start_dash();
		
		FlexiWeaponHandMove.SP.start_dash_move();
		
	}
	
	public void end_dash(){
		is_dash = false;
		control_mesh_comp.end_dash();
		
		FlexiWeaponHandMove.SP.end_dash_move();
	}

	//--------------------------------------------------------------------
	protected void InputJump()
	{
		if (cInput.GetKeyDown("Jump"))
			Controller.Jump();
	}

	public bool is_crouch;
	public bool is_up_block;
	/// <summary>
	/// With this true, each Crouch press flips crouch; the hold branch below ends crouch on key
	/// release, or when crouched and the key is found up.
	/// </summary>
	bool is_crouch_toggle_mode = true;

	//--------------------------------------------------------------------
	protected void InputCrouch(){
		if(is_crouch_toggle_mode){
			if(cInput.GetKeyDown("Crouch")){
				toggle_crouch();
			}
		}else{
			if(cInput.GetKeyDown("Crouch")){
				start_crouch();
			}
			
			if(cInput.GetKeyUp("Crouch")){
				end_crouch();
			}else{
				if(is_crouch){
				  if(!cInput.GetKey("Crouch")){
						end_crouch();
					}
				}
			}
		}
		
		// Compact follows is_crouch every frame, so the controller shape also tracks crouch
		// changes made by the UI button.
		if(is_crouch){
			Controller.Compact = true;
		}else{
			Controller.Compact = false;
		}
	}
	
	
	/// <summary>
	/// Animates the local mesh; a server broadcasts by Rpc, a client asks by Cmd, and a local game
	/// sends neither. The crouch button icon turns to -90 degrees here and back to +90 in
	/// end_crouch.
	/// </summary>
	public void start_crouch(){
			SetState("Crouch", true);
			is_crouch = true;
			control_mesh_comp.crouch_on();
			if(FlexiNetworkManager.is_server()){
				control_mesh_comp.RpcCrouchOn();
			}else if(FlexiNetworkManager.is_client()){
		    control_mesh_comp.CmdCrouchOn();
			}
			
      button_crouch.localRotation = Quaternion.Euler(0,0,-90);
	}
	
	public void end_crouch(){
		// While is_up_block is set, the player cannot stand, and toggle_crouch checks it as well.
		if(is_up_block){
			return;
		}
			SetState("Crouch", false);
			is_crouch = false;
			control_mesh_comp.crouch_off();
			if(FlexiNetworkManager.is_server()){
				control_mesh_comp.RpcCrouchOff();
			}else if(FlexiNetworkManager.is_client()){
		    control_mesh_comp.CmdCrouchOff();
			}

      button_crouch.localRotation = Quaternion.Euler(0,0,90);
	}
	
	public void toggle_crouch(){
		if(!is_crouch){
			start_crouch();
		}else{
			if(is_up_block){
			  return;
		  }
			end_crouch();
		}
	}

	//--------------------------------------------------------------------
	protected void InputFire(){
		// No fire handling at all while a reload is running or on a dedicated server.
		if(is_reload || FmStatSharp.is_dedicated){
			return;
		}
		
	  // Fire input is the Shoot binding, the touch fire flag, or Space held while in a truck.
	  if(cInput.GetKey("Shoot") || is_fire || is_vehicle_shoot()){
	    // With an empty magazine, stock left and a fresh press, a reload starts and the shot is
	    // skipped if it began; in every other empty case the shot is marked dry.
	    if(CurrentShooter.AmmoCount < 1){
				if((int)CurrentShooter.stock_ammo_count > 0 && is_release){
		      StartReload();
		      if(is_reload){
						if(CurrentShooter != null){
				      Reload(CurrentShooter.AmmoMaxCount);
							control_mesh_comp.exec_reload();
						}
		        return;
		      }
		      is_dry = true;
				}else{
					is_dry = true;
				}
		    
		    is_dry = true;
	    }else{
		    is_dry = false;
	    }
	    
	    // Clears the weapon's Crouch and Run states before the shot; ReenableWeaponStatesIn brings
	    // them back 0.5 s after release.
	    if(CurrentWeapon != null){
	      if(CurrentWeapon.StateEnabled("Crouch")){
		      CurrentWeapon.SetState("Crouch", false);
	      }
	      
	      if(CurrentWeapon.StateEnabled("Run")){
		      CurrentWeapon.SetState("Run", false);
	      }
	      
		    // A shot goes off only while the cursor is locked.
		    if(CurrentShooter != null && LockCursor){
					is_reloading = false;
		      CurrentShooter.Fire();
		    }
	    }
		  is_release = false;
		}
	  // is_vehicle_shoot appears in both this and the fire condition, so held Space in a truck
	  // fires and then sets is_release again in the same frame.
	  if(cInput.GetKeyUp("Shoot") || is_end_fire || is_vehicle_shoot()){
			is_release = true;
			is_end_fire = false;
		  ReenableWeaponStatesIn(0.5f);
		  
		  if(CurrentShooter != null){
			  if(CurrentShooter.AmmoCount == 0){
				  // An empty magazine clears any fire cooldown left, so the next shot after a
				  // reload is not delayed.
				  CurrentShooter.NextAllowedFireTime = Time.time;;
			  }
		  }
	  }
	}
	
	/// <summary>
	/// True only with Space held while riding a truck, whatever the seat.
	/// </summary>
	public bool is_vehicle_shoot(){
		if(Input.GetKey(KeyCode.Space) && riding_titan_type == TitanController.TYPE_TRUCK){
			return true;
		}
		return false;
	}
	
  /// <summary>
  /// start_fire and end_fire serve the touch fire button; end_fire leaves is_end_fire set for
  /// InputFire's release branch, which clears it.
  /// </summary>
  public void start_fire(){
	  is_fire = true;
  }
  
  public void end_fire(){
	  if(is_fire){
			ReenableWeaponStatesIn(0.5f);
		  
	    if(CurrentShooter != null){
		    if(CurrentShooter.AmmoCount == 0){
			    CurrentShooter.NextAllowedFireTime = Time.time;;
		    }
	    }
	  }
		is_fire = false;
		is_end_fire = true;
	}

	public bool is_fire;
	public bool is_not_fire;
  public bool is_end_fire;

  //--------------------------------------------------------------------
  protected void InputZoom(){
		
		// On desktop zoom is hold-to-zoom: a press reserves it and cancels the hand dash, and a
		// release zooms out. On mobile each press toggles it through button_zoom.
		if(!FmStatSharp.isMobile){
			if(cInput.GetKeyDown("Zoom")){
		    is_zoom_reserved = true;
			  cancel_dash();
		  }
	    if(cInput.GetKeyUp("Zoom")){
		    is_zoom_reserved = false;
		    zoom_out();
		  }
			
		}else{
			if(cInput.GetKeyDown("Zoom")){
		    button_zoom();
		  }
		}
		
	  // For a sniper, any fire cooldown forces a zoom out and returns; the reservation stays, so
	  // zoom comes back once the cooldown has passed.
	  if(CurrentShooter.is_sniper){
		  if(Time.time < CurrentShooter.m_NextAllowedFireTime){
			  if(is_zoom){
			    SetState("Zoom", false);
			    zoom_out();
		    }
		    return;
	    }
	  }
	  
	  // Zoom-in waits until the hand dash movement has finished.
	  if(is_zoom_reserved && FlexiWeaponHandMove.SP.is_dash_end()){
		  zoom_in();
	  }
  }
  
	public bool is_zoom;
	private bool is_zoom_reserved;
	private float last_button_zoom_time;
	
	/// <summary>
	/// Presses under 0.2 s after the last one are ignored; a press zooms out if zoomed, otherwise
	/// it reserves zoom and cancels the hand dash.
	/// </summary>
	public void button_zoom(){
		if(Time.time - last_button_zoom_time >= 0.2f){
		  if(is_zoom){
		    is_zoom_reserved = false;
		    zoom_out();		
		  }else{
		    is_zoom_reserved = true;
			  cancel_dash();
		  }
		  last_button_zoom_time = Time.time;
		}
	}
	
	/// <summary>
	/// Ends only the weapon hand dash movement; is_dash and the mesh dash animation are left as
	/// they are.
	/// </summary>
	private void cancel_dash(){
		if(!FlexiWeaponHandMove.SP.is_dash_end()){
		  FlexiWeaponHandMove.SP.end_dash_move();
		}
	}

	/// <summary>
	/// Refused when the rule game mode is 4; the scope is shown only on a change from not zoomed,
	/// so each show is matched by one hide in zoom_out.
	/// </summary>
	public void zoom_in(){
		if(FlexiGameMode.current_rule_game_mode == 4){
			return;
		}
		if(!is_zoom){
		  show_sniper_scope();
		}
		is_zoom = true;
	}
	
	/// <summary>
	/// Calls back_from_death(false) on every call, zoomed or not, and hides the scope only when
	/// leaving zoom.
	/// </summary>
	public void zoom_out(){
		FlexiTpsCamera.SP.back_from_death(false);
	  if(is_zoom){
		  hide_sniper_scope();
	  }
		is_zoom = false;
	  ReenableWeaponStatesIn(0.5f);
	}
	
	
	/// <summary>
	/// Sensitivity and acceleration are halved before the can_zoom check, and hide_sniper_scope
	/// doubles them at the same place, so a value of 4 goes to 2 and back to 4. A sniper gets a
	/// third of the base view, 60 becoming 20; other weapons use zoom_fov from SetWeaponMesh.
	/// </summary>
	public void show_sniper_scope(){
		Camera.game_sensi /= 2;
    Controller.MotorAcceleration /= 2;
		
    if(can_zoom == 0){
		  return;
	  }
		if(CurrentShooter.is_sniper){
		  sniper_scope_obj.SetActive(true);
		  FlexiTpsCamera.SP.fps_by_scope();
      Camera.RenderingFieldOfView = FmStatSharp.basic_fov / 3.0f;
		  FlexiDotManager.SP.hide_dot();
		}else{
			FlexiWeaponHandMove.SP.set_target_zoom(zoom_pos);
	   
		  Camera.RenderingFieldOfView = zoom_fov;
		  FlexiTpsCamera.SP.fps_by_zoom();
		  FlexiDotManager.SP.show_zoom_dot();
		  CurrentShooter.hand_anim_comp.hide_dot();
		}
		Camera.RenderingZoomDamping = 0.2f;
		Camera.Zoom();
	}
	
	/// <summary>
	/// Undoes show_sniper_scope. The doubling happens before the can_zoom return, so it always
	/// matches the halving.
	/// </summary>
	public void hide_sniper_scope(){
		Camera.game_sensi *= 2;
    Controller.MotorAcceleration *= 2;
    if(can_zoom == 0){
		  return;
	  }
	  
		if(CurrentShooter.is_sniper){
		  sniper_scope_obj.SetActive(false);
		}else{
			FlexiWeaponHandMove.SP.set_target_zoom(new Vector3(0,0,0));
		}
		FlexiDotManager.SP.show_normal_dot();
		CurrentShooter.hand_anim_comp.show_dot();
	  Camera.RenderingFieldOfView = FmStatSharp.basic_fov;
	  Camera.RenderingZoomDamping = 0.2f;
	  Camera.Zoom();
	}
	
	//--------------------------------------------------------------------
	protected void InputReload()
	{
		// Once a reload has started, Reload is called every frame; it returns early until the
		// shooter's NextAllowedReloadTime.
		if (cInput.GetKeyDown("Reload"))
			StartReload();
		if(is_reload && CurrentShooter != null){
			Reload(CurrentShooter.AmmoMaxCount);
		}
	}
	
	public void ButtonReload(){
		Debug.Log("ButtonReload");
		StartReload();
		if(is_reload && CurrentShooter != null){
			Reload(CurrentShooter.AmmoMaxCount);
		}
	}
	
	/// <summary>
	/// With no stock it shows the no-ammo message; with a full magazine it does nothing; otherwise
	/// it sets both reload flags and starts the mesh reload animation.
	/// </summary>
	public void StartReload(){
		if(CurrentShooter.stock_ammo_count == 0){
			MineGameController.SP.disp_no_ammo();
			
		}else{
	    if(CurrentShooter.m_AmmoCount != CurrentShooter.AmmoMaxCount){
		    is_reload = true;
				is_reloading = true;
				control_mesh_comp.exec_reload();
			}
		}
	}
	
	/// <summary>
	/// Clears is_reload, which lets InputFire run again.
	/// </summary>
	public void reload_anim_done(){
    is_reload = false;
	}

	//--------------------------------------------------------------------
	public void set_current_weapon(int cwi){
		if(Controller.is_dead){
			return;
		}
		zoom_out();
		int prev_cursor_index = UserPlayer.current_cursor_index;
		UserPlayer.current_cursor_index = cwi;
		UserPlayer.current_set_block = (short)UserPlayer.local_player.weapon_slots[UserPlayer.current_cursor_index - 1];
		// The UI cursor index is the 0-based slot plus 100.
		ugui_ingame_menu.SP.set_cursor(UserPlayer.current_cursor_index - 1 + 100);
		int[] obj_index_a = ShopItem.get_player_obj_index((short)UserPlayer.local_player.weapon_slots[prev_cursor_index - 1]);
		int obj_index_a_0 = obj_index_a[0];
		
		int[] obj_index = ShopItem.get_player_obj_index(UserPlayer.current_set_block);
		
		int icon_index = obj_index[0];
		int skin_index = obj_index[1];
		int scope_index = obj_index[3];
		
		if(obj_index[2] == 1){
		  uv_texture_cs uvt = FlexiGameController.SP.i_weapon_cube_obj.GetComponent< uv_texture_cs >();
		  uvt.set_uv(UserPlayer.current_set_block);
		  vp_FPSCamera.SP.m_Weapons[icon_index - 1].GetComponent<vp_FPSShooter>().set_weapon_ammos((short)UserPlayer.local_player.weapon_slots_num[cwi - 1]);
		}
		
		
		SetWeapon(icon_index);
		
		WeaponSwitcher.SP.setWeaponSkin(skin_index, scope_index);
		
		SetWeaponMesh(UserPlayer.current_set_block);
		
		flexi_game_ui_cs.SP.refresh_sniper_zoom_button();
		
		if(!FmStatSharp.is_edit_mode){
		  // Block 104 shows the block cursor and any other block hides it, but only outside edit
		  // mode.
		  if(UserPlayer.current_set_block == 104){
			  flexi_camera_ray_cs.SP.show_block_cursor();
		  }else{
			  flexi_camera_ray_cs.SP.hide_block_cursor();
		  }
	  }
	  FlexiGameController.SP.manage_preview_obj();
	}
	
	/// <summary>
	/// Re-runs weapon selection for the current slot, which reapplies skin, scope and mesh after
	/// boarding, leaving a vehicle or respawn.
	/// </summary>
	public void refresh_weapon_skin(){
		set_current_weapon(UserPlayer.current_cursor_index);
	}

	//--------------------------------------------------------------------
	protected void InputCycleWeapon()
	{
		if (Input.GetKeyDown(KeyCode.E))
			SetNextWeapon();

		if (Input.GetKeyDown(KeyCode.Q))
			SetPrevWeapon();
	}


	//--------------------------------------------------------------------
	protected void SetPrevWeapon()
	{
		// IDs wrap below 1 to WeaponCount: with 5 weapons and current ID 1 it tries 5, then 4, and
		// gives up after WeaponCount + 1 tries.
		int prevIndex = CurrentWeaponID - 1;

		if (prevIndex < 1)
			prevIndex = WeaponCount;

		int f = 0;
	  while (!SetWeapon(prevIndex))
	  {
		  prevIndex = prevIndex - 1;

		  if (prevIndex < 1)
			  prevIndex = WeaponCount;

		  f++;

		  if (f > WeaponCount)
		  	break;
	  }
	}


	//--------------------------------------------------------------------
	public void SetNextWeapon()
	{
		// Tries the ID after the current one; a failed ID above WeaponCount wraps to 1. With 5
		// weapons and current 5, it tries 6, which fails, then 1, 2 and so on.
		int nextIndex = CurrentWeaponID + 1;

		int f = 0;
	  while (!SetWeapon(nextIndex))
	  {
		  if (nextIndex > WeaponCount)
			  nextIndex = 0;

		  nextIndex = nextIndex + 1;

		  f++;

		  if (f > WeaponCount)
		  	break;
	  }
	}


	//--------------------------------------------------------------------
	public bool SetWeapon(int weapon)
	{
    // A pending zoom reservation is dropped and zoom ends first; ID 0 skips the availability check
    // and switches to no weapon.
    if(is_zoom_reserved){
		  is_zoom_reserved = false;
		  zoom_out();		
	  }
		if(weapon > 0 && !WeaponAvailable(weapon))
			return false;

		Camera.SwitchWeapon(weapon, null);

		ReenableWeaponStatesIn(0.5f);
		return true;
	}

	/// <summary>
	/// Zoom offset, zoom view and can_zoom come from the shop item, and the scope is loaded from
	/// saved data under the item name plus "_scope". An unknown item keeps the old zoom values and
	/// scope -1. A vehicle pilot shows no weapon on the mesh.
	/// </summary>
	public void SetWeaponMesh(int weapon){
		ShopItem item = ShopItem.get_shop_item(weapon);
		int scope_ind = -1;
		if(item != null){
		  zoom_pos = new Vector3(item.zoom_x, item.zoom_y, item.zoom_z);
		  zoom_fov = FmStatSharp.basic_fov / item.zoom_fov;
		  can_zoom = item.can_zoom;
      scope_ind = FlexiDataManager.road_int(item.name + "_scope", item.get_default_scope());
		}
		
		if(is_vehicle_pilot()){
			SetScopeMesh(-1, -1);
		}else{
		  SetScopeMesh(weapon, scope_ind);
		}
	}
	
	public void SetScopeMesh(int weapon, int p_scope){
		control_mesh_comp.set_weapon_skin(weapon, p_scope);
	}


	//--------------------------------------------------------------------
	public void Reload(int amount)
	{
	  // Returns while the shooter's reload time has not come, and cancels a pending state
	  // re-enable so Crouch, Run or Zoom states are not applied in the middle of the reload.
	  if(CurrentShooter == null)
		  return;

		if (Time.time < CurrentShooter.NextAllowedReloadTime)
			return;

		if (m_ReenableWeaponStatesTimer != null)
			m_ReenableWeaponStatesTimer.Cancel();

		CurrentShooter.Reload(amount);

		if (m_DoneReloadingTimer != null)
			m_DoneReloadingTimer.Cancel();

	  m_DoneReloadingTimer = vp_Timer.In(CurrentShooter.AmmoReloadTime, delegate ()
		{
		}, 1, 0f);
	}


	//--------------------------------------------------------------------
	public void SetState(string state, bool isEnabled)
	{
	}

	//--------------------------------------------------------------------
	public void AllowState(string state, bool isAllowed)
	{
		if (Controller != null)
			Controller.AllowStateRecursively(state, isAllowed);
	}


	//--------------------------------------------------------------------
	public void ReenableWeaponStatesIn(float seconds)
	{
		if (m_ReenableWeaponStatesTimer != null)
			m_ReenableWeaponStatesTimer.Cancel();

		m_ReenableWeaponStatesTimer = vp_Timer.In(seconds, delegate ()
		{

	  if (Controller.StateEnabled("Zoom"))
		{

			if (CurrentWeapon != null)
			CurrentWeapon.SetState("Zoom", true);
			if (CurrentShooter != null)
			CurrentShooter.SetState("Zoom", true);

			return;
	  }

	  if (Controller.StateEnabled("Crouch"))
		{

			if (CurrentWeapon != null)
			CurrentWeapon.SetState("Crouch", true);
			if (CurrentShooter != null)
			CurrentShooter.SetState("Crouch", true);
	  }

	  if (Controller.StateEnabled("Run"))
		{
			if (CurrentWeapon != null)
			CurrentWeapon.SetState("Run", true);
			if (CurrentShooter != null)
			CurrentShooter.SetState("Run", true);
	  }
	  		
		}, 1, 0f);
	}


	//--------------------------------------------------------------------
	public void ResetState()
	{
		if (Controller != null)
			Controller.ResetState();

		if (Camera != null)
		{
			Camera.ResetState();

			if (CurrentWeapon != null)
				CurrentWeapon.ResetState();
			if (CurrentShooter != null)
				CurrentShooter.ResetState();
		}
	}


	//--------------------------------------------------------------------
	public void SetWeaponAvailable(int weapon, bool isAvailable)
	{

		// IDs are 1-based. An empty list or an out-of-range ID is logged and ignored, and any
		// exception is caught and logged.
		try
		{
			// if we currently have no weapons or if the weapon we want to
			// modify doesn't exist we cancel the operation
			if (WeaponCount < 1)
			{
				Debug.LogError("Error: Tried to update weapon availability with an empty weapon list.");
				return;
			}

			if (weapon < 1 || weapon > WeaponCount)
			{
				Debug.LogError("Error: No such weapon ID: " + weapon);
				return;
			}

			// enable weapon
			if (isAvailable)
			{

				// if the weapon is not available we add it to
				// the list of currently available weapons
				if (!m_AvailableWeapons.Contains(Camera.Weapons[weapon - 1]))
				{
					// Added only if absent, so the list holds no duplicates.
					m_AvailableWeapons.Add(Camera.Weapons[weapon - 1]);
				}

				// there are no weapons selected so we switch to the first one
				if (CurrentWeaponID == 0)
				{
					// With no weapon selected, SetNextWeapon starts from ID 1 and picks the first
					// available weapon.
					SetNextWeapon();
				}
			}

			// disable weapon
			else
			{

				// if the weapon is currently available we remove it from
				// the available weapons list
				m_AvailableWeapons.Remove(Camera.Weapons[weapon - 1]);

				// if there are no weapons left, we disable all weapons
				if (m_AvailableWeapons.Count == 0)
				{
					// With nothing left, it switches to ID 0, no weapon.
					Camera.SwitchWeapon(0, null);

					return;
				}

				// the weapon we are disabling is currently selected so we switch to another
				if (CurrentWeaponID != 0 && !WeaponAvailable(CurrentWeaponID))
				{
					// If the removed weapon is the one in hand, it moves on to the next available
					// one.
					SetNextWeapon();
				}
			}
		}
		catch
		{
			Debug.LogError("Error: 'SetWeaponAvailable' failed. NOTE: It's risky to call this method from "
				+ "an external 'Awake' or 'Start' method (weapon lists must be populated first).");
		}
	}

	/// <summary>
	/// False for an empty list, an out-of-range ID, or any exception.
	/// </summary>
	public bool WeaponAvailable(int weapon)
	{
		try
		{

			if (WeaponCount < 1)
				return false;

			if (weapon < 1 || weapon > WeaponCount)
				return false;

			return m_AvailableWeapons.Contains(Camera.Weapons[weapon - 1]);
		}
		catch
		{
			Debug.LogError("Error: 'WeaponAvailable' failed. NOTE: It's risky to call this method from "
				+ "an external 'Awake' or 'Start' method (weapon lists must be populated first).");
			return false;
		}
	}

	public void Cure(int cure_amount){
		// Kept within 0..100, so 98 plus 3 gives 100; the gauge gets the fraction, and online
		// games also send it.
		m_Health = Mathf.Clamp(m_Health + cure_amount, 0, 100);
		player_health_obj.SendMessage("set_gauge", (float)m_Health / 100f, SendMessageOptions.DontRequireReceiver);
		if(!FlexiNetworkManager.is_local_game()){
			FlexiMineController.SP.send_my_health((float)m_Health / 100f);
		}
	}

	private float last_wall_damage_time;
	private float last_cure_time;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt armor_defence = 0;

	/// <summary>
	/// Burn and poison effects are skipped while the spawn shield is up.
	/// </summary>
	public void just_burn(){
		if((float)shield_time > 0){
			return;
		}
		control_mesh_comp.just_burn();
	}
	
	public void just_poison(){
		if((float)shield_time > 0){
			return;
		}
	  control_mesh_comp.just_poison();
	}

	/// <summary>
	/// Steps run in order: a shield blocks the hit; riding a titan sends the whole hit to the
	/// titan; a dead player is ignored. Unless the weapon ID is 116 or 255 or armor is skipped, the
	/// hit loses armor times the level boost, truncated, but never falls below 1. Damage 30, armor
	/// 10, boost 1.5 gives 15; damage 10 gives 1.
	/// </summary>
	void rpc_damage(int np, int p_weapon_id, float p_damage, Vector3 p_pos, Vector3 p_s_pos, bool is_no_defence = false){
		if((float)shield_time > 0){
			return;
		}

		if(is_riding_titan) {
			titan_comp.Damage(p_damage);
		}else{
			if((float)m_Health <= 0){
				return;
			}
			switch (p_weapon_id){
				case 116:
				case 255:
				  break;
				default:
					if(is_no_defence){
						break;
					}
				  p_damage = Mathf.Max(p_damage - (int)((int)armor_defence * FlexiLevelManager.level_boost_armor), 1);
				  break;
			}
			p_damage = Mathf.Max(p_damage, 0f);
			if(p_damage <= 0){
				return;
			}
			
			
			PlayerDamageEffect();
			FlexiDamageArrowManager.SP.disp_damage_signal_by_pos(p_s_pos - this.transform.position);
			// The damage is truncated before it is taken away, so 15.7 takes 15, and health stops
			// at 0.
			m_Health = Mathf.Max(m_Health - (int)p_damage, 0);
			player_health_obj.SendMessage("set_gauge", (float)m_Health / 100f, SendMessageOptions.DontRequireReceiver);
			if(!FlexiNetworkManager.is_local_game()){
				FlexiMineController.SP.send_my_health((float)m_Health / 100f);
			}
			
			// Reaching 0 kills the player and credits the shooter and weapon given.
			if((float)m_Health <= 0){
				player_death(false, np, p_weapon_id);
		  }
		}
	}

	/// <summary>
	/// Hits that do not come by RPC must pass the damage filter for owner and team first; RPC hits
	/// skip the filter.
	/// </summary>
	public void Damage(BulletMes p_mes) {
		
		if(!p_mes.is_rpc){
		  if(!FlexiDamageHandler.is_damage_available(p_mes, FlexiNetworkManager.get_default_owner(), team_id)) {        
			  return;
		  }
	  }
		
		if((float)shield_time > 0){
			return;
		}
		rpc_damage(p_mes.owner, p_mes.weapon_id, p_mes.get_damage(), p_mes.get_pos(), p_mes.s_pos);
	}
	
	/// <summary>
	/// The hit is credited to the local owner with weapon 0 and ignores armor.
	/// </summary>
	public void apply_simple_damage(float p_damage){
		rpc_damage(FlexiNetworkManager.get_default_owner(),0, p_damage, transform.position, transform.position, true);
	}

	/// <summary>
	/// Always restarts the clip, while PlayerDamageEffect plays only if nothing is playing and the
	/// player is alive.
	/// </summary>
	public void RidingVehicleDamageEffect(){
		MineGameController.SP.damaged();
		audio_comp.clip = no_damage_sound;
		audio_comp.Play();
		Camera.DoEarthQuake(0.05f, 0.2f, 0.5f, 1.0f, 0);
	}
	
	public void PlayerDamageEffect(){
		MineGameController.SP.damaged();
    if(!(audio_comp.isPlaying) && (float)m_Health > 0){
	    audio_comp.clip = damage_sound;
      audio_comp.Play();
    }
		Camera.DoEarthQuake(0.05f, 0.2f, 0.5f, 1.0f, 0);
	}
	
	public void RefreshTitanHealthGauge(){
		if(titan_comp == null)
			return;

		// The gauge shows hp out of 200, so hp 150 shows 0.75.
		titan_health_gauge_obj.SendMessage("set_gauge", 1.0f * titan_comp.hp / 200f, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The player gets off first, so the 100 hits the player rather than the titan. With armor
	/// skipped, it empties a health capped at 100 unless the shield is up.
	/// </summary>
	public void RidingVehicleDestroyed(){
		get_off_titan();
		apply_simple_damage(100f);
	}

	public void RidingVehicleDestroyedWithMes(int p_owner, Vector3 p_pos, int p_weapon_id){
		get_off_titan();
		// Armor applies here, so 100 with armor 10 and boost 1 takes 90.
		rpc_damage(p_owner, p_weapon_id, 100f, p_pos, p_pos);
	}

	/// <summary>
	/// In a local game outside edit mode the flag is set, and Awake is its only reset, so later
	/// falls are ignored after the first.
	/// </summary>
	public void player_death_fall(){
		if(is_local_fall_death){
			return;
		}
		if(FlexiNetworkManager.is_local_game() && !FmStatSharp.is_edit_mode){
			is_local_fall_death = true;
		}
		player_death(true);
		FlexiScoreManager.SP.killed_by(FlexiNetworkManager.get_default_owner());
	}
	
	/// <summary>
	/// With no killer given, the kill is credited to the local owner.
	/// </summary>
	public void player_death(){
		player_death(false);
		FlexiScoreManager.SP.killed_by(FlexiNetworkManager.get_default_owner());
	}

	public void player_death(bool is_fall, int killer_player, int p_weapon_id){
		player_death(is_fall);
		FlexiScoreManager.SP.killed_by(new KillMes(killer_player, p_weapon_id));
	}
	
	private bool is_fall_death;

	/// <summary>
	/// Marks the player dead, switches to the third-person view and raises the body 1 unit. Online,
	/// the death goes through the mesh and controller. Locally a ragdoll appears, and edit mode
	/// returns before the layer and tag change. respawn restores layer 8 and the Player tag.
	/// </summary>
	public void player_death(bool is_fall){
    audio_comp.clip = death_sound;
    audio_comp.Play();
	  if(is_fall){
		  is_fall_death = true;
	  }else{
		  is_fall_death = false;
	  }
	  
		Controller.is_dead = true;
		this.m_hand_camera.enabled = false;
		FlexiTpsCamera.SP.tps_by_death();
		this.transform.position = this.transform.position + new Vector3(0,1,0);
		if(!FlexiNetworkManager.is_local_game()){
			self_mesh_comp.rpc_dead();
			if(!is_fall){
			   FlexiMineController.SP.self_player_dead(true);
			}else{
				 Debug.Log("Fall and decrease ticket");
				 FlexiMineController.SP.self_player_dead(true);
			}
		}else{
			self_mesh_comp.gene_ragdoll();
			if(FmStatSharp.is_edit_mode){
				FlexiMineController.SP.self_player_dead_in_edit_mode();
				return;
			}else{
				Debug.Log("[GameOver] player_death");
				FlexiMineController.SP.self_player_dead_in_local_game();
				MineGameController.SP.GameOver2();
        MineGameController.SP.show_game_over();
			}
			
		}
		this.gameObject.layer = 18;
    this.gameObject.tag = "dead_player";
		if(FlexiNetworkManager.is_local_game()){
		  self_mesh_comp.invisible_mesh();
		}
	}
	
	/// <summary>
	/// Seconds of spawn protection left: 6 after respawn, counted down in check_shield from Update,
	/// so it stops while time is stopped.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat shield_time = 0f;
	
	/// <summary>
	/// Restores health, position, facing toward the world center, layer, tag, mesh and weapon, then
	/// starts the shield. Controller.is_dead stays true until start_from_respawn, so that call must
	/// follow. After a fall death, fall speeds are reset to 0.2.
	/// </summary>
	public void respawn(Vector3 p_pos){
		
		m_Health = 100;
		player_health_obj.SendMessage("set_gauge", (float)m_Health / 100, SendMessageOptions.DontRequireReceiver);
    if(!FlexiNetworkManager.is_local_game()){
			FlexiMineController.SP.send_my_health((float)m_Health / 100f);
		}
		
		if(is_fall_death){
			 Controller.m_FallSpeed = 0.2f;
			 Controller.m_LastFallSpeed = 0.2f;
		}
	  
		this.transform.position = p_pos;
		Camera.set_new_direction(MyWorld.get_center_direction_yaw(this.transform.position), 0);
		this.gameObject.layer = 8;
    this.gameObject.tag = "Player";
		this.self_mesh_comp.visible_mesh();
		
		self_mesh_comp.rpc_show_spawn_effect(p_pos);
		FlexiTpsCamera.SP.back_from_death(true);
		if(!FlexiNetworkManager.is_local_game()){
			self_mesh_comp.rpc_respawn(p_pos);
		
		}
		refresh_weapon_skin();
		FlexiMineController.SP.respawn_chunk_damage(p_pos);
		
		set_shield();
	}
	
	public void start_from_respawn(){
		Controller.is_dead = false;
		
		play_dash_sound();
		
	}
	
	public void play_ammo_sound(){
		audio_comp.clip = ammo_sound;
    audio_comp.Play();
	}
	
	public void play_item_sound(){
		audio_comp.clip = item_sound;
    audio_comp.Play();
	}
	
	public void play_dash_sound(){
		audio_comp.clip = dash_sound;
    audio_comp.Play();
	}
	
	public void OnControllerColliderHit(ControllerColliderHit hit){
		// Objects on layer 21 get an exp_effect message when the controller touches them.
		if(hit.gameObject.layer == 21){
			hit.gameObject.SendMessage("exp_effect", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnCureZone(){
		// Heals 3 at most once every 0.2 s, so about 15 health a second while the calls keep
		// coming.
		if(Time.time - last_cure_time > 0.2f){
			Cure(3);
			last_cure_time = Time.time;
		}
	}

	public bool is_titan_available(GameObject t_obj){
		if(t_obj == null){
			return false;
		}
		return true;
	}
	
	public void reply_get_into_titan(NetworkInstanceId t_nid, int p_seat_index){
    // Accepted only if the answer is for the titan still selected; it acts on the SP instance, and
    // selected_titan_obj must not be null here.
    if(vp_FPSPlayer.SP.selected_titan_obj.GetComponent<NetworkIdentity>().netId == t_nid){
			vp_FPSPlayer.SP.get_into_titan(p_seat_index);
		}
	}

	/// <summary>
	/// Refused for seat -1, no selection, or when already riding. The shield is removed before
	/// boarding, and set_shield refuses while riding.
	/// </summary>
	public void get_into_titan(int p_seat_index){
		if(p_seat_index == -1 ){
			return;
		}
		
		if(selected_titan_obj == null){
			return;
		}
		
		if(is_riding_titan){
			return;
		}
		if(selected_titan_obj){
			remove_shield();
			this.is_riding_titan = true;
			current_seat_index = p_seat_index;
			titan_comp = selected_titan_obj.GetComponent<TitanController>();
			titan_comp.set_rider(p_seat_index, FlexiNetworkManager.get_default_owner());
			
			// A titan takes the player's place: it is parented under the player, its pose and
			// scale are copied, titan weapons are swapped in, the own mesh is hidden and animation
			// calls go to the titan's mesh.
			if(titan_comp.titan_type == TitanController.TYPE_TITAN){
				riding_titan_type = TitanController.TYPE_TITAN;
				UserPlayer.local_player.change_to_titan_weapons(titan_comp);
				titan_health_gauge_obj.SetActive(true);
				titan_health_gauge_obj.SendMessage("set_player_name", "ARMOR", SendMessageOptions.DontRequireReceiver);
				titan_health_gauge_obj.SendMessage("set_gauge", 1.0f * titan_comp.hp / 200f, SendMessageOptions.DontRequireReceiver);
				this.transform.rotation = selected_titan_obj.transform.rotation;
				this.transform.position = selected_titan_obj.transform.position;
				this.transform.localScale = selected_titan_obj.transform.localScale;
				
				selected_titan_obj.SendMessage("collider_off");
				selected_titan_obj.SendMessage("self_mesh_on");
				selected_titan_obj.transform.parent = this.transform;
				self_mesh_comp.invisible_mesh();
				control_mesh_comp = selected_titan_obj.GetComponent<OtherPlayerController>();
				
				if(!FlexiNetworkManager.is_local_game()){
			    self_mesh_comp.CmdGetIntoTitan(selected_titan_obj.GetComponent<NetworkIdentity>().netId, p_seat_index);
				}
				
				end_crouch();
				FlexiTpsCamera.SP.refresh_camera_mode();
				refresh_weapon_skin();
				selected_titan_obj.SendMessage("selected_highlight_off");
			}else if(titan_comp.titan_type == TitanController.TYPE_CAR){
				riding_titan_type = TitanController.TYPE_CAR;

				if(p_seat_index == TitanController.POS_PILOT){
					selected_titan_obj.SendMessage("enable_user_input");
					this.m_hand_camera.enabled = false;
				}
				titan_health_gauge_obj.SetActive(true);
				titan_health_gauge_obj.SendMessage("set_player_name", "CAR", SendMessageOptions.DontRequireReceiver);
				titan_health_gauge_obj.SendMessage("set_gauge", 1.0f * titan_comp.hp / 200f, SendMessageOptions.DontRequireReceiver);
				titan_health_gauge_obj.SendMessage("set_player_color", Color.blue, SendMessageOptions.DontRequireReceiver);
				
				this.transform.rotation = selected_titan_obj.transform.rotation;
				this.riding_transform = titan_comp.m_seat_info[p_seat_index].seat_obj.transform;
				vp_FPSCamera.SP.RotationYawLimit = titan_comp.m_seat_info[p_seat_index].yaw_limit;
				
				selected_titan_obj.SendMessage("changer_layers", 8);
				self_mesh_comp.pilot_on();
				Camera.m_PositionSpring.RestState = vp_FPSCamera.CAMERA_POS_PILOT;
  			Camera.PositionOffset = vp_FPSCamera.CAMERA_POS_PILOT;
				FlexiTpsCamera.SP.set_vehicle_camera_pos(4.5f);
				FlexiTpsCamera.SP.refresh_camera_mode();
				if(!FlexiNetworkManager.is_local_game()){
			    self_mesh_comp.CmdGetIntoTitan(selected_titan_obj.GetComponent<NetworkIdentity>().netId, p_seat_index);
				}
				refresh_weapon_skin();
			}else if(titan_comp.titan_type == TitanController.TYPE_TRUCK){
				riding_titan_type = TitanController.TYPE_TRUCK;
				if(p_seat_index == TitanController.POS_PILOT){
					UserPlayer.local_player.change_to_titan_weapons(titan_comp);
					selected_titan_obj.SendMessage("enable_user_input");
					this.m_hand_camera.enabled = false;
				}
				titan_health_gauge_obj.SetActive(true);
				titan_health_gauge_obj.SendMessage("set_player_name", "Helicopter", SendMessageOptions.DontRequireReceiver);
				titan_health_gauge_obj.SendMessage("set_gauge", 1.0f * titan_comp.hp / 200f, SendMessageOptions.DontRequireReceiver);
				titan_health_gauge_obj.SendMessage("set_player_color", Color.blue, SendMessageOptions.DontRequireReceiver);
				
				this.Controller.m_Controller.center = new Vector3(0, 1.1f, 0);
				this.riding_transform = titan_comp.m_seat_info[p_seat_index].seat_obj.transform;
				this.transform.localPosition = titan_comp.m_seat_info[p_seat_index].ride_pos;
				this.transform.localRotation = titan_comp.m_seat_info[p_seat_index].ride_rot;
				vp_FPSCamera.SP.RotationYawLimit = titan_comp.m_seat_info[p_seat_index].yaw_limit;
				
				selected_titan_obj.SendMessage("changer_layers", 8);
				self_mesh_comp.pilot_on();
				Camera.m_PositionSpring.RestState = vp_FPSCamera.CAMERA_POS_PILOT;
  			Camera.PositionOffset = vp_FPSCamera.CAMERA_POS_PILOT;
				FlexiTpsCamera.SP.set_vehicle_camera_pos(15f);
				FlexiTpsCamera.SP.refresh_camera_mode();
				if(!FlexiNetworkManager.is_local_game()){
			    self_mesh_comp.CmdGetIntoTitan(selected_titan_obj.GetComponent<NetworkIdentity>().netId, p_seat_index);
				}
				refresh_weapon_skin();
			}
		}
	}
	
	
	/// <summary>
	/// Holds -1 when not seated; get_off_titan reads it to find the exit point and then resets it.
	/// </summary>
	public int current_seat_index = -1;
	
	public void get_off_titan(){
		get_off_titan(true);
	}
	
	/// <summary>
	/// Passing false keeps the selection and the vehicle layers, which exec_change_seat uses to
	/// move straight to another seat.
	/// </summary>
	public void get_off_titan(bool p_change_layer){
		if(!is_riding_titan){
			return;
		}

		this.is_riding_titan = false;
		riding_titan_time = 0f;
		riding_titan_type = TitanController.TYPE_NONE;
		FlexiTpsCamera.SP.set_on_foot_camera_pos();
		
		
		// The rider is removed before any branch, while current_seat_index still names the seat
		// that is being left.
		titan_comp.remove_rider_by_np(FlexiNetworkManager.get_default_owner());
		if(selected_titan_obj){
			Controller.set_throttle_to_zero();
			if(titan_comp.titan_type == TitanController.TYPE_TITAN){
				titan_health_gauge_obj.SetActive(false);
				control_mesh_comp.set_stop_anim();
				selected_titan_obj.transform.parent = null;
				selected_titan_obj.SendMessage("collider_on");
				selected_titan_obj.SendMessage("self_mesh_off");
				control_mesh_comp = self_mesh_comp;
				UserPlayer.local_player.back_to_player_weapons(titan_comp);
				riding_transform = null;
				// The exit point is the seat's get_off_pos in the vehicle's own axes, so (2, 0, 0)
				// puts the player 2 units to its right.
				this.transform.position = selected_titan_obj.transform.position + titan_comp.m_seat_info[current_seat_index].get_off_pos.x * selected_titan_obj.transform.right + titan_comp.m_seat_info[current_seat_index].get_off_pos.y * selected_titan_obj.transform.up + titan_comp.m_seat_info[current_seat_index].get_off_pos.z * selected_titan_obj.transform.forward;
				
				this.transform.localScale = new Vector3(1,1,1);
				self_mesh_comp.visible_mesh();
				FlexiTpsCamera.SP.refresh_camera_mode();
				refresh_weapon_skin();
			}else if(titan_comp.titan_type == TitanController.TYPE_CAR){
				if(current_seat_index == TitanController.POS_PILOT){
				  selected_titan_obj.SendMessage("disable_user_input");
			  }
				titan_health_gauge_obj.SetActive(false);
				riding_transform = null;
				this.transform.position = selected_titan_obj.transform.position + titan_comp.m_seat_info[current_seat_index].get_off_pos.x * selected_titan_obj.transform.right + titan_comp.m_seat_info[current_seat_index].get_off_pos.y * selected_titan_obj.transform.up + titan_comp.m_seat_info[current_seat_index].get_off_pos.z * selected_titan_obj.transform.forward;
				Camera.SetAngle(this.transform.eulerAngles.y, this.transform.eulerAngles.x);
				
				this.transform.localScale = new Vector3(1,1,1);
				// Restores free yaw, which getting in had limited to the seat's range.
				vp_FPSCamera.SP.RotationYawLimit = new Vector2(-360f, 360f);
				if(p_change_layer){
				  selected_titan_obj.SendMessage("changer_layers_next_frame", 24);
				}
				self_mesh_comp.pilot_off();
				Camera.m_PositionSpring.RestState = vp_FPSCamera.CAMERA_POS_DEF;
  			Camera.PositionOffset = vp_FPSCamera.CAMERA_POS_DEF;
				FlexiTpsCamera.SP.refresh_hand_camera();
				FlexiTpsCamera.SP.refresh_camera_mode();
			}else if(titan_comp.titan_type == TitanController.TYPE_TRUCK){
				if(current_seat_index == TitanController.POS_PILOT){
					selected_titan_obj.SendMessage("disable_user_input");
					UserPlayer.local_player.back_to_player_weapons(titan_comp);
				}
				titan_health_gauge_obj.SetActive(false);
				riding_transform = null;
				this.transform.position = selected_titan_obj.transform.position + titan_comp.m_seat_info[current_seat_index].get_off_pos.x * selected_titan_obj.transform.right + titan_comp.m_seat_info[current_seat_index].get_off_pos.y * selected_titan_obj.transform.up + titan_comp.m_seat_info[current_seat_index].get_off_pos.z * selected_titan_obj.transform.forward;
				Camera.SetAngle(this.transform.eulerAngles.y, this.transform.eulerAngles.x);

				this.transform.localScale = new Vector3(1,1,1);
				
				this.Controller.m_Controller.center = new Vector3(0, 0.8f, 0);
				
				vp_FPSCamera.SP.RotationYawLimit = new Vector2(-360f, 360f);
				if(p_change_layer){
				  selected_titan_obj.SendMessage("changer_layers", 24);
				}
				self_mesh_comp.pilot_off();
				Camera.m_PositionSpring.RestState = vp_FPSCamera.CAMERA_POS_DEF;
  			Camera.PositionOffset = vp_FPSCamera.CAMERA_POS_DEF;
				FlexiTpsCamera.SP.refresh_hand_camera();
				FlexiTpsCamera.SP.refresh_camera_mode();
			}
			if(!FlexiNetworkManager.is_local_game()){
			  self_mesh_comp.CmdGetOffTitan(selected_titan_obj.GetComponent<NetworkIdentity>().netId);
			}
			// The selection is cleared only when layers change, so a seat change keeps the same
			// vehicle.
			if(p_change_layer){
			  clear_selected_titan();
		  }
			
			current_seat_index = -1;
			refresh_weapon_skin();
		}
	}
	
	/// <summary>
	/// The request is checked, then carried out at once when not a client; a client asks the
	/// server, and the answer comes back through reply_change_seat.
	/// </summary>
	public void change_vehicle_seat(int p_seat_index){	
		if(!validate_change_seat(false, p_seat_index)){
			Debug.Log("invalid change seat request");
			return;
		}

		if(!FlexiNetworkManager.is_client()){
			exec_change_seat(p_seat_index);
		}else{
			if(titan_comp != null){	
				FlexiMineController.SP.RequestChangeSeat(titan_comp.netId, p_seat_index, FlexiNetworkManager.get_default_owner());
			}
		}
	}

	public void reply_change_seat(int p_seat_index, NetworkInstanceId p_vehicle_nid){
		if(titan_comp == null || titan_comp.netId != p_vehicle_nid){
			Debug.Log("invalid change seat request at reply.");
			return;
		}
		exec_change_seat(p_seat_index);
	}

	/// <summary>
	/// Checks again with is_change_seat true, which skips the riding and null checks, then gets off
	/// without clearing the selection and boards the new seat.
	/// </summary>
	public void exec_change_seat(int p_seat_index){
	  if(!validate_change_seat(true ,p_seat_index)){
			Debug.Log("invalid change seat request at exec.");
			return;
		}

		get_off_titan(false);
		get_into_titan(p_seat_index);
	}
	
	private bool validate_change_seat(bool is_change_seat, int p_seat_index){
		if(!is_change_seat){
			if(current_seat_index == -1 || !is_riding_vehicle()){
				Debug.Log("invalid change seat request(current_seat_index, !is_riding_vehicle)");
				return false;
			}
			
			if(selected_titan_obj == null || titan_comp == null){
				Debug.Log("invalid change seat request(selected_titan_obj, titan_comp)");
				return false;
			}
	  }

		// Seats must lie below max_riders, and can_sit must accept the seat.
		if(p_seat_index >= titan_comp.max_riders){
			Debug.Log("invalid change seat request(max_riders)");
			return false;
		}

		if(!titan_comp.can_sit(p_seat_index)){
			Debug.Log("invalid change seat request(can_sit)");
			return false;
		}
		return true;
	}
	
	public void set_selected_titan(GameObject t_obj){
		// The first selection wins; later ones are ignored until clear_selected_titan runs.
		if(selected_titan_obj == null){
			selected_titan_obj = t_obj;
			titan_ride_button_obj.SetActive(true);
		}
	}

	public void clear_selected_titan(){
		// The selection is kept while riding, but any hold in progress is always ended.
		if(!is_riding_titan){
		  selected_titan_obj = null;
		  titan_ride_button_obj.SetActive(false);
		}
		terminate_riding_process();
	}
	
	public GameObject[] player_circles;
	public GameObject circle_obj;
	
	public void set_player_color(int p_color_index){
		// The old circle is removed first; a new one is made only if at least four prefabs exist,
		// and p_color_index must lie inside the array.
		if(circle_obj != null){
		  Destroy(circle_obj);
	  }
	  if(player_circles.Length >= 4){
      circle_obj = GameObject.Instantiate(player_circles[p_color_index], transform.position, Quaternion.identity) as GameObject;
			
			circle_obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			circle_obj.transform.parent = this.transform;
		}
	}
	
	public void check_shield(){
		if((float)shield_time > 0){
			// Counts down by frame time and removes the shield when it reaches 0, so 6 s at 60
			// frames a second takes about 360 frames.
			shield_time = (float)shield_time - Time.deltaTime;
			if((float)shield_time <= 0){
				remove_shield();
			}
		}
	}

	
	
	public void set_shield(){
		if(is_riding_titan){
			return;
		}
		// Does nothing while riding; otherwise it shows the mesh shield for 6 seconds.
		self_mesh_comp.set_shield();
		shield_time = 6f;
	}
	
	public void remove_shield(){
		self_mesh_comp.remove_shield();
		shield_time = 0f;
	}
	
	public float calc_accuracy(float p_move_speed, bool p_ground, bool p_crouch){
		return 1.0f;
	}
	
	public float shoot_accuracy = 0f;
	
	/// <summary>
	/// Spread is throttle times move_inc_acc, doubled in the air, halved crouched, divided by
	/// zoom_dec_acc when zoomed, plus shot bloom. Throttle 0.5 and move_inc_acc 4 give 2, in the
	/// air 4, crouched 2, and bloom 1 makes 3. Bloom then falls by time_dec_acc a second, but not
	/// below normal_acc.
	/// </summary>
	public void update_accuracy(){
		if(is_riding_vehicle()){
			return;
		}
		// A NaN throttle would spread NaN into the crosshair, so the frame is skipped.
		if(float.IsNaN(Controller.m_MotorThrottle.magnitude)){
			return;
		}
		if(FmStatSharp.is_edit_mode){
			shoot_accuracy = 0;
		}
		
		CurrentShooter.ProjectileSpread = Controller.m_MotorThrottle.magnitude * CurrentShooter.move_inc_acc;
	  if(!Controller.test_grounded){
		  CurrentShooter.ProjectileSpread *= 2;
	  }
	  if(is_crouch){
		  CurrentShooter.ProjectileSpread /= 2;
	  }
    if(is_zoom){
      CurrentShooter.ProjectileSpread /= CurrentShooter.zoom_dec_acc;
    }
    CurrentShooter.ProjectileSpread += shoot_accuracy;
    flexi_dynamic_cross.SP.set_accuracy(CurrentShooter.ProjectileSpread);
		shoot_accuracy = Mathf.Max(CurrentShooter.normal_acc, shoot_accuracy - CurrentShooter.time_dec_acc * Time.deltaTime);
	}
	
	/// <summary>
	/// Each shot adds shoot_inc_acc to the bloom, capped at 7.
	/// </summary>
	public void increase_accuracy(){
		shoot_accuracy = Mathf.Min(shoot_accuracy + CurrentShooter.shoot_inc_acc, 7f);
	}
	
	public bool is_riding_vehicle(){
		// True for cars and trucks only; a titan does not count.
		if(riding_titan_type == TitanController.TYPE_CAR || riding_titan_type == TitanController.TYPE_TRUCK){
			return true;
		}
		return false;
	}
	
	public bool is_vehicle_pilot(){
		if(current_seat_index == TitanController.POS_PILOT && is_riding_vehicle()){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A titan's rider and a truck's pilot match; a car does not.
	/// </summary>
	public bool is_vehicle_weapon_mode(){
		// A truck passenger returns false, since only the truck's pilot qualifies.
		if(is_vehicle_pilot() || riding_titan_type == TitanController.TYPE_TITAN){
			if(riding_titan_type == TitanController.TYPE_TITAN || riding_titan_type == TitanController.TYPE_TRUCK){
				return true;
			}
		}
		return false;
	}
	
	public bool is_fire_allowed(){
		// Firing is blocked for a car's pilot and while the hand dash movement is still running.
		if(((riding_titan_type == TitanController.TYPE_CAR) && (current_seat_index == TitanController.POS_PILOT))
			  || !FlexiWeaponHandMove.SP.is_dash_end()){

			return false;
		}
		return true;
	}

	bool is_jumping=false;
	public void start_jump(){
		is_jumping = true;
		control_mesh_comp.start_jump();
	}
	
	public void end_jump(){
		is_jumping = false;
		control_mesh_comp.end_jump();
	}
	
	/// <summary>
	/// Ends the jump on the first Update that finds the controller grounded, which can be the very
	/// next frame if start_jump ran on the ground.
	/// </summary>
	void manage_jumping(){
		if(is_jumping && Controller.m_Controller.isGrounded){
      end_jump();			
		}
	}
}
