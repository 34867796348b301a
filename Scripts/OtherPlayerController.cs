// The game's OtherPlayerController: a player's avatar (the network player prefab, the local player's own mesh) and the
// driver mesh of a titan: owner and team, appearance, movement and animation states, effects, and its commands and
// rpcs (each hands off to the UNet stand-in with its first line).
using UnityEngine;
using UnityEngine.Networking;

public class OtherPlayerController : NetworkBehaviour
{
	public const int MOVE_STOP = 0;
	public const int MOVE_RUN = 1;
	public const int MOVE_LEFT = 2;
	public const int MOVE_RIGHT = 3;
	public const int MOVE_BACK = 4;

	// connection id of the player this avatar belongs to, set by CmdOwner
	[SyncVar]
	public int owner = -1;
	public int player_team_id = -1;
	// true on the local player's own mesh (and on a titan while the local player pilots it): the owner already shows
	// what the rpcs of this mesh carry
	public bool is_local_mesh;

	public GameObject[] skin_objs;
	public GameObject cloak_obj;
	public GameObject upper_body_obj;
	public GameObject shield_obj;
	public GameObject highlight_obj;
	public Transform axis_bone;
	public Transform weapon_point;
	public GameObject ragdoll_prefab;
	public GameObject spawn_effect_prefab;
	public GameObject dash_effect_prefab;
	public GameObject poison_effect_prefab;

	private Animator anim;
	private GameObject weapon_obj;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// The spawned avatar of the local player takes the place of the scene's SelfMesh under the player, and sets its
	/// skin, cloak, name and, when already known, its connection id.
	/// </summary>
	public override void OnStartLocalPlayer()
	{
		if (vp_FPSPlayer.SP == null) {
			return;
		}
		Transform old_mesh = vp_FPSPlayer.SP.self_mesh_obj != null ? vp_FPSPlayer.SP.self_mesh_obj.transform : null;
		transform.parent = vp_FPSPlayer.SP.transform;
		if (old_mesh != null) {
			transform.localPosition = old_mesh.localPosition;
			transform.localRotation = old_mesh.localRotation;
		}
		gameObject.layer = vp_FPSPlayer.SP.gameObject.layer;
		// the local player's body is its own controller's
		GetComponent<Collider>().enabled = false;
		vp_FPSPlayer.SP.set_remote_mesh(gameObject);
		vp_FPSPlayer.SP.local_change_skin();
		if (FlexiNetworkManager.is_self_conn_id_synced) {
			CmdOwner(FlexiNetworkManager.self_conn_id);
		}
	}

	#region team and appearance
	public void set_player_team_id(int p_team_id)
	{
		player_team_id = p_team_id;
	}

	// an avatar's team is its owner's in the player list (a remote player's entry has no player_obj to set it on)
	public int get_player_team_id()
	{
		return owner >= 0 ? FPSPlayerNodeFm.get_player_team_id(owner) : player_team_id;
	}

	/// <summary>
	/// Element 3 of the skin array picks the material from chara_skins, as on the hand weapons.
	/// </summary>
	public void change_skin(int[] p_skin_ind)
	{
		for (int i = 0; i < skin_objs.Length; i++) {
			if (skin_objs[i]) {
				SkinnedMeshRenderer skin = skin_objs[i].GetComponent<SkinnedMeshRenderer>();
				if (skin != null) {
					skin.sharedMaterial = flexi_material_manager.SP.chara_skins[p_skin_ind[3]];
				}
			}
		}
	}

	/// <summary>
	/// -1 takes the cloak off.
	/// </summary>
	public void ChangePlayerCloak(int p_cloak_ind)
	{
		cloak_obj.SetActive(p_cloak_ind >= 0);
	}

	/// <summary>
	/// The weapon (block id, -1 none) in the avatar's hand: its third-person model with its scope (-1 none).
	/// </summary>
	public void set_weapon_skin(int p_weapon, int p_scope)
	{
		if (weapon_obj != null) {
			Destroy(weapon_obj);
		}
		ShopItem item = ShopItem.get_shop_item(p_weapon);
		if (item == null || weapon_point == null) {
			return;
		}
		weapon_obj = (GameObject)Instantiate(flexi_prefab_manager.SP.weapon_prefabs[item.third_skin_index], weapon_point.position, weapon_point.rotation);
		weapon_obj.transform.parent = weapon_point;
		FlexiWeaponSkin weapon_skin = weapon_obj.GetComponent<FlexiWeaponSkin>();
		if (weapon_skin != null) {
			weapon_skin.set_scope(p_scope, true);
		}
	}

	public void set_shield()
	{
		shield_obj.SetActive(true);
	}

	public void remove_shield()
	{
		shield_obj.SetActive(false);
	}

	public void visible_mesh()
	{
		set_renderers(true);
	}

	public void invisible_mesh()
	{
		set_renderers(false);
	}

	private void set_renderers(bool p_visible)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = p_visible;
		}
	}

	// third person view shows the local avatar's upper body, first person hides it
	public void show_upper_body()
	{
		upper_body_obj.SetActive(true);
	}

	public void hide_upper_body()
	{
		upper_body_obj.SetActive(false);
	}

	/// <summary>
	/// The killer's avatar is marked for a few seconds while the dead player's camera looks at it.
	/// </summary>
	public void highlight_on()
	{
		highlight_obj.SetActive(true);
		Invoke("highlight_off", 5f);
	}

	private void highlight_off()
	{
		highlight_obj.SetActive(false);
	}

	// the shop's preview model stands still
	public void disable_update()
	{
		anim.enabled = false;
	}
	#endregion

	#region movement and animation
	/// <summary>
	/// The pitch of the camera (0..360 degrees) bends the upper body, as -180..180.
	/// </summary>
	public void set_axis(float p_axis)
	{
		if (p_axis > 180f) {
			p_axis -= 360f;
		}
		anim.SetFloat("axis", p_axis);
		Vector3 angles = axis_bone.localEulerAngles;
		axis_bone.localEulerAngles = new Vector3(p_axis, angles.y, angles.z);
	}

	public void start_dash()
	{
		set_bool("dash", true);
	}

	public void end_dash()
	{
		set_bool("dash", false);
	}

	public void play_dash_effect()
	{
		GameObject eff = (GameObject)Instantiate(dash_effect_prefab, transform.position, transform.rotation);
		eff.transform.parent = transform;
	}

	public void start_jump()
	{
		set_bool("jump", true);
	}

	public void end_jump()
	{
		set_bool("jump", false);
	}

	public void crouch_on()
	{
		set_bool("crouch", true);
	}

	public void crouch_off()
	{
		set_bool("crouch", false);
	}

	public void move_run()
	{
		set_move(MOVE_RUN);
	}

	public void move_left()
	{
		set_move(MOVE_LEFT);
	}

	public void move_right()
	{
		set_move(MOVE_RIGHT);
	}

	public void move_back()
	{
		set_move(MOVE_BACK);
	}

	public void set_stop_anim()
	{
		set_move(MOVE_STOP);
	}

	private void set_move(int p_state)
	{
		anim.SetInteger("move", p_state);
	}

	// seated in a car or a truck
	public void pilot_on()
	{
		set_move(MOVE_STOP);
		set_bool("pilot", true);
	}

	public void pilot_off()
	{
		set_bool("pilot", false);
	}

	public void exec_reload()
	{
		anim.SetTrigger("reload");
	}

	private void set_bool(string p_name, bool p_value)
	{
		anim.SetBool(p_name, p_value);
	}
	#endregion

	#region effects
	// burning and poisoned on this machine (the fire and the poison hit each machine's own player)
	public void just_burn()
	{
		GameObject eff = (GameObject)Instantiate(flexi_prefab_manager.SP.effect_prefabs[4], transform.position, Quaternion.identity);
		eff.transform.parent = transform;
	}

	public void just_poison()
	{
		GameObject eff = (GameObject)Instantiate(poison_effect_prefab, transform.position, Quaternion.identity);
		eff.transform.parent = transform;
	}

	/// <summary>
	/// The body falls as a ragdoll in the avatar's place; it goes after 10 seconds.
	/// </summary>
	public void gene_ragdoll()
	{
		GameObject body = (GameObject)Instantiate(ragdoll_prefab, transform.position, transform.rotation);
		Destroy(body, 10f);
	}

	/// <summary>
	/// The local player died in a network game: it shows here and on every other machine.
	/// </summary>
	public void rpc_dead()
	{
		gene_ragdoll();
		invisible_mesh();
		CmdDead();
	}

	public void rpc_show_spawn_effect(Vector3 p_pos)
	{
		Instantiate(spawn_effect_prefab, p_pos, Quaternion.identity);
	}

	/// <summary>
	/// The local player respawned in a network game (it already shows here): the others see it come back.
	/// </summary>
	public void rpc_respawn(Vector3 p_pos)
	{
		CmdRespawn(p_pos);
	}
	#endregion

	#region relays (a client's hits and explosions)
	public void RelayEnemyDamage(NetworkInstanceId p_enemy, float p_damage)
	{
		CmdEnemyDamage(p_enemy, p_damage);
	}

	public void RelayEnemyDamage(NetworkInstanceId p_enemy, BulletMes p_mes, bool p_is_head)
	{
		CmdEnemyDamageMes(p_enemy, p_mes.owner, p_mes.weapon_id, p_mes.get_damage(), p_mes.get_pos(), p_mes.team_id, p_mes.s_pos, p_is_head);
	}

	/// <summary>
	/// A hit this machine's player raised on another player's avatar, under the friendly-fire rule as that player's
	/// team sees it, goes through the server to that player (the local avatar relays it, as it owns its commands).
	/// </summary>
	public void Damage(BulletMes p_mes)
	{
		if (is_local_mesh || p_mes.owner != FlexiNetworkManager.get_default_owner() || !FlexiDamageHandler.is_damage_available(p_mes, owner, get_player_team_id())) {
			return;
		}
		vp_FPSPlayer.SP.self_mesh_comp.CmdPlayerDamage(netId, p_mes.owner, p_mes.weapon_id, p_mes.get_damage(), p_mes.get_pos(), p_mes.team_id, p_mes.s_pos);
	}

	public void RelayActivateTarget(NetworkInstanceId p_target)
	{
		CmdActivateTarget(p_target);
	}

	public void RelayRocketExp(NetworkInstanceId p_rocket)
	{
		CmdRocketExp(p_rocket);
	}
	#endregion

	#region commands
	[Command]
	public void CmdOwner(int p_conn_id)
	{
		if (HandOff(nameof(CmdOwner), p_conn_id)) return;
		owner = p_conn_id;
	}

	[Command]
	public void CmdChangePlayerSkin(int[] p_skin_ind)
	{
		if (HandOff(nameof(CmdChangePlayerSkin), p_skin_ind)) return;
		RpcChangePlayerSkin(p_skin_ind);
	}

	[Command]
	public void CmdChangePlayerCloak(int p_cloak_ind)
	{
		if (HandOff(nameof(CmdChangePlayerCloak), p_cloak_ind)) return;
		RpcChangePlayerCloak(p_cloak_ind);
	}

	[Command]
	public void CmdChangePlayerName(string p_name)
	{
		if (HandOff(nameof(CmdChangePlayerName), p_name)) return;
		RpcChangePlayerName(p_name);
	}

	[Command]
	public void CmdSetAxis(float p_axis)
	{
		if (HandOff(nameof(CmdSetAxis), p_axis)) return;
		RpcSetAxis(p_axis);
	}

	[Command]
	public void CmdCrouchOn()
	{
		if (HandOff(nameof(CmdCrouchOn))) return;
		RpcCrouchOn();
	}

	[Command]
	public void CmdCrouchOff()
	{
		if (HandOff(nameof(CmdCrouchOff))) return;
		RpcCrouchOff();
	}

	/// <summary>
	/// A client asks for a seat and is answered with a free seat (none when it is full).
	/// </summary>
	[Command]
	public void CmdRequestGetIntoTitan(int p_np, NetworkInstanceId p_titan)
	{
		if (HandOff(nameof(CmdRequestGetIntoTitan), p_np, p_titan)) return;
		TitanController titan_comp = find_titan(p_titan);
		if (titan_comp == null) {
			return;
		}
		int seat = titan_comp.get_available_seat_index();
		if (seat != -1) {
			TargetReplyGetIntoTitan(connectionToClient, p_titan, seat);
		}
	}

	[Command]
	public void CmdGetIntoTitan(NetworkInstanceId p_titan, int p_seat_index)
	{
		if (HandOff(nameof(CmdGetIntoTitan), p_titan, p_seat_index)) return;
		RpcGetIntoTitan(p_titan, p_seat_index, owner);
	}

	[Command]
	public void CmdGetOffTitan(NetworkInstanceId p_titan)
	{
		if (HandOff(nameof(CmdGetOffTitan), p_titan)) return;
		RpcGetOffTitan(p_titan, owner);
	}

	[Command]
	void CmdEnemyDamage(NetworkInstanceId p_enemy, float p_damage)
	{
		if (HandOff(nameof(CmdEnemyDamage), p_enemy, p_damage)) return;
		GameObject enemy = NetworkServer.FindLocalObject(p_enemy);
		if (enemy != null) {
			enemy.SendMessage("Damage", p_damage);
		}
	}

	/// <summary>
	/// The hit is raised again on the server's copy, marked as relayed so its head flag is taken as final.
	/// </summary>
	[Command]
	void CmdEnemyDamageMes(NetworkInstanceId p_enemy, int p_owner, int p_weapon_id, float p_damage, Vector3 p_pos, int p_team_id, Vector3 p_s_pos, bool p_is_head)
	{
		if (HandOff(nameof(CmdEnemyDamageMes), p_enemy, p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos, p_is_head)) return;
		GameObject enemy = NetworkServer.FindLocalObject(p_enemy);
		if (enemy != null) {
			BulletMes mes = BulletMes.create_mes(p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos);
			mes.is_rpc = true;
			mes.is_head = p_is_head;
			enemy.SendMessage("Damage", mes);
		}
	}

	// the server's path of a relayed target activation (Target.command_activate_target)
	[Command]
	void CmdActivateTarget(NetworkInstanceId p_target)
	{
		if (HandOff(nameof(CmdActivateTarget), p_target)) return;
		GameObject target_obj = NetworkServer.FindLocalObject(p_target);
		if (target_obj != null) {
			target_obj.SendMessage("command_activate_target");
		}
	}

	// the server's path of a rocket that exploded on a client (FlexiRocket.exec_exp_effect)
	[Command]
	void CmdRocketExp(NetworkInstanceId p_rocket)
	{
		if (HandOff(nameof(CmdRocketExp), p_rocket)) return;
		GameObject rocket = NetworkServer.FindLocalObject(p_rocket);
		if (rocket != null) {
			rocket.SendMessage("exec_exp_effect");
		}
	}

	[Command]
	void CmdPlayerDamage(NetworkInstanceId p_player, int p_owner, int p_weapon_id, float p_damage, Vector3 p_pos, int p_team_id, Vector3 p_s_pos)
	{
		if (HandOff(nameof(CmdPlayerDamage), p_player, p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos)) return;
		GameObject player = NetworkServer.FindLocalObject(p_player);
		if (player != null) {
			player.GetComponent<OtherPlayerController>().RpcPlayerDamage(p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos);
		}
	}

	[Command]
	void CmdDead()
	{
		if (HandOff(nameof(CmdDead))) return;
		RpcDead();
	}

	[Command]
	void CmdRespawn(Vector3 p_pos)
	{
		if (HandOff(nameof(CmdRespawn), p_pos)) return;
		RpcRespawn(p_pos);
	}
	#endregion

	#region rpcs
	[ClientRpc]
	public void RpcChangePlayerSkin(int[] p_skin_ind)
	{
		if (HandOff(nameof(RpcChangePlayerSkin), p_skin_ind)) return;
		change_skin(p_skin_ind);
	}

	[ClientRpc]
	public void RpcChangePlayerCloak(int p_cloak_ind)
	{
		if (HandOff(nameof(RpcChangePlayerCloak), p_cloak_ind)) return;
		ChangePlayerCloak(p_cloak_ind);
	}

	// the name over the avatar (its Target) is cut to 10 characters like the player's own
	[ClientRpc]
	public void RpcChangePlayerName(string p_name)
	{
		if (HandOff(nameof(RpcChangePlayerName), p_name)) return;
		if (p_name.Length > 10) {
			p_name = p_name.Substring(0, 10);
		}
		Target target = GetComponent<Target>();
		if (target != null) {
			target.TargetName = p_name;
		}
	}

	[ClientRpc]
	public void RpcSetAxis(float p_axis)
	{
		if (HandOff(nameof(RpcSetAxis), p_axis)) return;
		if (!is_local_mesh) {
			set_axis(p_axis);
		}
	}

	[ClientRpc]
	public void RpcCrouchOn()
	{
		if (HandOff(nameof(RpcCrouchOn))) return;
		if (!is_local_mesh) {
			crouch_on();
		}
	}

	[ClientRpc]
	public void RpcCrouchOff()
	{
		if (HandOff(nameof(RpcCrouchOff))) return;
		if (!is_local_mesh) {
			crouch_off();
		}
	}

	[TargetRpc]
	public void TargetReplyGetIntoTitan(NetworkConnection p_conn, NetworkInstanceId p_titan, int p_seat_index)
	{
		if (HandOff(nameof(TargetReplyGetIntoTitan), p_conn, p_titan, p_seat_index)) return;
		vp_FPSPlayer.SP.reply_get_into_titan(p_titan, p_seat_index);
	}

	/// <summary>
	/// A player boarded: the vehicle holds it in that seat, and its avatar shows it seated.
	/// </summary>
	[ClientRpc]
	public void RpcGetIntoTitan(NetworkInstanceId p_titan, int p_seat_index, int p_np)
	{
		if (HandOff(nameof(RpcGetIntoTitan), p_titan, p_seat_index, p_np)) return;
		TitanController titan_comp = find_titan(p_titan);
		if (titan_comp != null) {
			titan_comp.get_in_and_set_rider(p_seat_index, netId, p_np);
		}
	}

	[ClientRpc]
	public void RpcGetOffTitan(NetworkInstanceId p_titan, int p_np)
	{
		if (HandOff(nameof(RpcGetOffTitan), p_titan, p_np)) return;
		TitanController titan_comp = find_titan(p_titan);
		if (titan_comp != null) {
			titan_comp.remove_rider_by_np(p_np);
		}
		if (!is_local_mesh) {
			visible_mesh();
			pilot_off();
		}
	}

	/// <summary>
	/// The hit reaches the player whose avatar this is, marked as relayed (the shooter's machine applied the rule).
	/// </summary>
	[ClientRpc]
	void RpcPlayerDamage(int p_owner, int p_weapon_id, float p_damage, Vector3 p_pos, int p_team_id, Vector3 p_s_pos)
	{
		if (HandOff(nameof(RpcPlayerDamage), p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos)) return;
		if (is_local_mesh) {
			BulletMes mes = BulletMes.create_mes(p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos);
			mes.is_rpc = true;
			vp_FPSPlayer.SP.Damage(mes);
		}
	}

	[ClientRpc]
	void RpcDead()
	{
		if (HandOff(nameof(RpcDead))) return;
		if (!is_local_mesh) {
			gene_ragdoll();
			invisible_mesh();
		}
	}

	[ClientRpc]
	void RpcRespawn(Vector3 p_pos)
	{
		if (HandOff(nameof(RpcRespawn), p_pos)) return;
		if (!is_local_mesh) {
			visible_mesh();
			rpc_show_spawn_effect(p_pos);
		}
	}
	#endregion

	private static TitanController find_titan(NetworkInstanceId p_titan)
	{
		GameObject titan = FlexiNetworkManager.get_player_obj_in_multi(p_titan);
		if (titan == null) {
			return null;
		}
		return titan.GetComponent<TitanController>();
	}
}
