/*
 * Runs one enemy character's AI, movement, combat, damage and death in a networked voxel game.
 * Update runs on one frame in each update_cycle. It samples blocks around the body, picks the
 * nearest player, chooses attacks and handles shooting, reload and evading. FixedUpdate runs its
 * movement part on every second tick. It follows an A* path to destination_pos, syncs the
 * transform to clients, decides whether to halt, turns the body and drives the animator. Damage
 * arrives through the Damage overloads, is subtracted from hp only where the peer is not a client,
 * and ends in a ragdoll death that ClientRpc methods mirror to clients. Static helpers keep a
 * shared array of enemy objects in FlexiGameController.exist_zombie_objs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using Pathfinding;

public class FlexiCharaController : NetworkBehaviour
{
	/// <summary>
	/// Movement value fed to the animator speed parameter; FixedUpdate sets it to 0 while
	/// stop_move_flg is set and to 0.5 otherwise.
	/// </summary>
	float v = 0.5f;//移動速度
	/// <summary>
	/// Multiplier for the turn applied while the jump state plays; FixedUpdate resets it to 0.5 on
	/// every movement tick.
	/// </summary>
	float h;//回転速度
	public int level = 1;
	[SyncVar]
	public string level_text = string.Empty;
	public int zombie_type;
	Target target_comp;//ゲージ管理はプレイヤーからのリクエストベースにする
	private AudioSource audio_comp;
	/// <summary>
	/// Shared by all instances: Start adds one, and FixedUpdate takes one away when the one-time
	/// death effect runs.
	/// </summary>
	public static int exist_zombies_num;
	/// <summary>
	/// Counted by check_death, which runs on every FixedUpdate once hp is at or below zero, so the
	/// body lasts 500 physics ticks.
	/// </summary>
	int destroy_count = 500;//死体が消えるまでのフレーム数
	int destroy_counter;//死体が消えるまでのカウンター
	bool is_dead;//死の宣告
	/// <summary>
	/// Owner id of the killing hit, set in handle_damage_death and passed to the TNT explosion; -2
	/// is the same owner value this class uses for its own hits.
	/// </summary>
	int killer_np = -2;
	/// <summary>
	/// Together with update_digit, spreads AI work across frames: Update proceeds only when
	/// Time.frameCount % update_cycle equals update_digit, so a digit of 2 runs on frames 2, 6, 10
	/// and so on.
	/// </summary>
	int update_cycle = 4;
	int update_digit;//ランダム
	/// <summary>
	/// Time accumulator for sync_position, reset to zero after each position RPC.
	/// </summary>
	float next_rpc_time;
	int frame_count;

	int current_state;
	const int AI_STATE_ASSAULT = 0;
	const int AI_STATE_EVADE = 1;

	CapsuleCollider col;
	Rigidbody rigidbody;
	Animator animator;
	AnimatorStateInfo baseCurrentState;//アニメーターのステート管理に使用、上半身
	AnimatorStateInfo baseNextState; // 次のステート
	AnimatorStateInfo otherMovesCurrentState;//アニメーターのステート管理に使用、下半身

	public float DirectionDampTime = .15f;
	public float AnimSpeed = 1.2f;
	public float MoveSpeed = 0.5f;
	public float rotSpeed = 90;
	public float JumpHeight = 7000;
	[SyncVar]
	public float hp = 3;
	public float max_hp = 3;
	public float strong_amount = 1;
	public bool useCurves;
	public bool is_death_force;
	public bool is_tnt;
	public bool is_fire;
	public bool is_strong;
	public bool is_slow;
	public bool is_gunner;
	public bool is_poison;
	public bool is_boss;
	public bool is_boss_attack;
	public bool is_evade;
	public bool is_npc;
	public int npc_type;
	int current_bk;
	int forward_bk;
	int forward_up_bk;
	int forward_up2_bk;
	int jump_bk;
	int up_bk;
	Vector3 current_bk_pos;
	Vector3 forward_bk_pos;
	Vector3 forward_up_bk_pos;
	Vector3 forward_up2_bk_pos;
	Vector3 jump_bk_pos;
	Vector3 target_pos;
	/// <summary>
	/// Vector3.zero means no destination, so no path is requested; find_evade_pos also returns zero
	/// when it finds no spot.
	/// </summary>
	Vector3 destination_pos = Vector3.zero;
	GameObject final_target_obj;
	/// <summary>
	/// The large starting value keeps the distance-based attacks out until set_final_target
	/// measures a real target.
	/// </summary>
	float final_obj_distance = 9999.9f;
	float last_evade_time;
	float evade_duration = 4;
	float passed_time;
	float last_attack_time;
	float last_normal_voice_time;
	/// <summary>
	/// Holds one of the codes below. The boss-only codes _HIT_FLOOR and _ROARING are turned into
	/// animator integers by get_boss_attack_anim_type.
	/// </summary>
	int attack_action = _NO_ATTACK;//攻撃のタイプ
	const int _NO_ATTACK = -1;
	const int _WALL_FRONT = 1;
	const int _WALL_UP = 2;
	const int _NORMAL_MELEE = 4;
	const int _FIRE = 5;
	const int _ROARING = 6;
	const int _HIT_FLOOR = 7;
	public float jump_force = 280;
	/// <summary>
	/// Seconds of passed_time that must pass, strictly, between two attacks.
	/// </summary>
	int attack_inteval = 3;//攻撃の間隔
	public Seeker seeker;
	public Path path;
	/// <summary>
	/// Non-boss, non-NPC enemies are forced to die once passed_time reaches this many seconds.
	/// </summary>
	float suicide_time = 90;
	float nextWaypointDistance = 0.3f;//経由地点と経由地点の間がこれより短いとパス終了とみなされる
	float nextWaypointDistanceLong = 1f;//経由地点と経由地点の間の広い省略
	int death_weapon_id = -1;
	int currentWaypoint = 0;
	/// <summary>
	/// Set only by exec_death, the client-side death path. do_explosion and poison_effect check it,
	/// so clients show effects but apply no explosion damage and do not destroy the object early.
	/// </summary>
	bool is_rpc_death;
	[SyncVar]
	public float ExpDamage = 10;
	[SyncVar]
	public float attack_damage = 1;
	public GameObject rib_obj;
	public float shoot_interval = 0.5f;
	public int shoot_mag_size = 3;
	/// <summary>
	/// Rounds left in the current magazine; reaching zero starts a reload and, for is_evade units,
	/// the evade state.
	/// </summary>
	int shoot_mag = 3;
	public float reload_duration = 3;
	public float shoot_range = 20;//射程
	public float shoot_range_min = 7;//射撃が可能な最低距離
	float last_shoot_time;
	float last_reload_time;
	public int shoot_prefab_index;
	/// <summary>
	/// True while the target is within shoot_range and in line of sight; refreshed by
	/// can_shoot_target in Update, for gunners only.
	/// </summary>
	bool is_shooting;
	bool is_shoot;
	bool is_crouch;
	public bool is_rocket_mode;
	[SyncVar]
	public bool stop_move_flg;
	int weapon_type;
	int direction_type;
	public Transform shoot_point;
	/// <summary>
	/// Charge times are the least gap between two uses of a boss attack. Durations are the lockout
	/// after a use, during which no attack is chosen and the boss does not turn.
	/// </summary>
	float hit_floor_charge_time = 10;
	float roaring_charge_time = 8;
	float last_hit_floor_time;
	float last_roaring_time;
	float hit_floor_duration = 3;
	float roaring_duration = 3.5f;
	public int roaring_fire_count = 2;
	public float Radius = 1;
	public float DamageRadius = 6;

	/// <summary>
	/// Rebuilds the shared array from every object now tagged "enemy"; bodies that died are
	/// retagged by play_ragdoll and drop out.
	/// </summary>
	public static void refresh_zombie_objs()
	{
		FlexiGameController.exist_zombie_objs = GameObject.FindGameObjectsWithTag("enemy");
	}

	//外部呼出
	public static void force_death_all_zombies()
	{
		// A null array means nothing was registered yet. Otherwise the message goes to each entry
		// that still exists, and force_death ignores those already dead.
		if (FlexiGameController.exist_zombie_objs == null)
		{
			return;
		}
		for (int i = 0; i < FlexiGameController.exist_zombie_objs.Length; i++)
		{
			if (FlexiGameController.exist_zombie_objs[i] != null)
			{
				FlexiGameController.exist_zombie_objs[i].SendMessage("force_death");
			}
		}
	}

	/// <summary>
	/// Compacts the shared array, dropping destroyed entries, then appends this object. Example:
	/// [A, destroyed, B] gives count 2 and a new array of 3, [A, B, this]. The shared array must be
	/// non-null when this is called.
	/// </summary>
	public void add_zombie_objs()
	{
		int count = 0;
		for (int i = 0; i < FlexiGameController.exist_zombie_objs.Length; i++)
		{
			if (FlexiGameController.exist_zombie_objs[i] == null)
			{
				continue;
			}
			count++;
		}
		GameObject[] _exist_zombie_objs = new GameObject[count + 1];
		int key = 0;
		for (int i = 0; i < FlexiGameController.exist_zombie_objs.Length; i++)
		{
			if (FlexiGameController.exist_zombie_objs[i] != null)
			{
				_exist_zombie_objs[key] = FlexiGameController.exist_zombie_objs[i];
				key++;
			}
		}
		_exist_zombie_objs[key] = this.gameObject;
		FlexiGameController.exist_zombie_objs = _exist_zombie_objs;
	}

	/// <summary>
	/// The order matters here. set_final_target fills destination_pos, because current_state starts
	/// at 0, which is assault. The seeker is fetched next and the first path is requested only if a
	/// target was found.
	/// </summary>
	void Start()
	{
		frame_count = 0;
		exist_zombies_num++;
		audio_comp = GetComponent<AudioSource>();
		//Initialising the necessary variables
		animator = GetComponent<Animator>();
		animator.speed = AnimSpeed;
		animator.SetBool(FlexiHash.anim_is_slow, this.is_slow);
		if (animator.layerCount > 1)
		{
			animator.SetLayerWeight(1, 1.0f);
		}
		col = GetComponent<CapsuleCollider>();
		rigidbody = GetComponent<Rigidbody>();
		passed_time = 0;
		if (is_gunner)
		{
			animator.SetBool(FlexiHash.anim_is_shoot, true);
		}
		set_final_target();
		this.seeker = GetComponent<Seeker>();

		this.target_pos = vp_FPSPlayer.SP.gameObject.transform.position;

		if (destination_pos != Vector3.zero)
		{
			seeker.StartPath(transform.position, destination_pos, OnPathComplete);
		}

		// Scales health for strong variants before the gauge is set. Example: hp 3 with
		// strong_amount 2 gives hp 6 and max_hp 6, so the gauge starts at 1.
		if (is_strong)
		{
			hp = hp * strong_amount;
			max_hp = hp;
		}
		update_digit = (int)Mathf.Floor(UnityEngine.Random.value * update_cycle + 0);

		// Only non-client peers register the enemy in the shared array that
		// force_death_all_zombies walks.
		if (!FlexiNetworkManager.is_client())
		{
			add_zombie_objs();
		}
		target_comp = GetComponent<Target>();
		target_comp.set_target_health(this.hp / this.max_hp);
		target_comp.set_target_level_text(this.level_text);
		shoot_mag = shoot_mag_size;
		change_state(AI_STATE_ASSAULT);
		FlexiDetectionRadar.show_signal(this.transform.position);
	}

	/// <summary>
	/// Runs after the animator has posed the skeleton, so the gunner's aim bend of rib_obj is not
	/// overwritten for that frame.
	/// </summary>
	void LateUpdate()
	{
		if (is_gunner && !is_dead)
		{
			// 銃の方向を向ける
			if (final_target_obj)
			{
				rib_obj.transform.LookAt(final_target_obj.transform.position + new Vector3(0, 1, 0));//アニマターに修正をかける
			}
			// The fixed Euler offset is applied on every frame, after the optional LookAt, even
			// with no target.
			rib_obj.transform.Rotate(new Vector3(180, 222, 90));
		}
		if (is_boss)
		{
			FlexiMoveUtil.CheckMoveRange(this.transform);
		}
	}

	/// <summary>
	/// パスが終了したときに呼び出される
	/// </summary>
	void OnPathComplete(Path p)
	{
		// A failed search keeps the previous path and waypoint index.
		if (!p.error)
		{
			this.path = p;
			currentWaypoint = 0;
		}
	}

	/// <summary>
	/// Checks in priority order. Melee within 1.8 units comes first. Next is a block at head height
	/// ahead (_WALL_UP), then a knee-height block with a block at 2.75 above (_WALL_FRONT), then
	/// fire within 25 units for is_fire units. Block ids -1 and 0 never count as walls. Example: at
	/// distance 1.5, melee wins even with a wall ahead.
	/// </summary>
	int chose_attack_action()
	{
		if (final_obj_distance <= 1.8f)
		{
			return _NORMAL_MELEE;
		}
		else if (forward_up_bk != -1 && forward_up_bk != 0)
		{
			return _WALL_UP;
		}
		else if (forward_bk != -1 && forward_bk != 0 && forward_up2_bk != 0)
		{
			return _WALL_FRONT;
		}
		else if (final_obj_distance <= 25 && is_fire)
		{
			return _FIRE;
		}
		else
		{
			return _NO_ATTACK;
		}
	}

	/// <summary>
	/// Any active hit-floor or roaring lockout blocks every attack first. A choice of _HIT_FLOOR or
	/// _ROARING stamps its time at once. Example: hit floor chosen at t=20 blocks attacks until
	/// t=23, and another hit floor needs t≥30.
	/// </summary>
	int chose_attack_action_boss()
	{
		if (passed_time - last_hit_floor_time < hit_floor_duration)
		{
			return _NO_ATTACK;
		}
		if (passed_time - last_roaring_time < roaring_duration)
		{
			return _NO_ATTACK;
		}
		if (final_obj_distance <= 1.8f)
		{
			return _NORMAL_MELEE;
		}
		else if (final_obj_distance <= 7 && passed_time - last_hit_floor_time >= hit_floor_charge_time)
		{
			last_hit_floor_time = passed_time;
			return _HIT_FLOOR;
		}
		else if (forward_up_bk != -1 && forward_up_bk != 0)
		{
			return _WALL_UP;
		}
		else if (forward_bk != -1 && forward_bk != 0 && forward_up2_bk != 0)
		{
			return _WALL_FRONT;
		}
		else if (final_obj_distance <= 50 && passed_time - last_roaring_time >= roaring_charge_time)
		{
			last_roaring_time = passed_time;
			return _ROARING;
		}
		else
		{
			return _NO_ATTACK;
		}
	}

	/// <summary>
	/// Dead units, NPCs, game over and off-phase frames skip the whole AI step. The block sampling
	/// and target refresh run before attacks, because the choice reads forward_bk, forward_up_bk
	/// and final_obj_distance.
	/// </summary>
	void Update()
	{
		if (is_dead || is_npc || MineGameController.is_game_over || Time.frameCount % update_cycle != update_digit)
		{
			return;
		}
		manage_voice();
		watch_block();
		set_final_target();
		if (current_state == AI_STATE_ASSAULT)
		{
			if (is_gunner)
			{
				this.is_shooting = can_shoot_target();
			}
			manage_attack();
			if (is_gunner)
			{
				manage_shoot();
			}
		}
		else if (current_state == AI_STATE_EVADE)
		{
			manage_evade();
		}
		if (is_gunner)
		{
			manage_reload();
		}
	}

	/// <summary>
	/// Plays the idle voice and shows a radar ping at most once every 10 seconds of passed_time.
	/// </summary>
	void manage_voice()
	{
		if (passed_time - last_normal_voice_time > 10)
		{
			last_normal_voice_time = passed_time;
			play_sound(flexi_prefab_manager.SP.sounds[3]);
			FlexiDetectionRadar.show_signal(this.transform.position);
		}
	}

	/// <summary>
	/// The boolean passed to get_nearest_player_obj differs for bosses. destination_pos follows the
	/// target only in assault, so an evading unit keeps its hiding spot.
	/// </summary>
	void set_final_target()
	{
		if (is_boss_attack)
		{
			final_target_obj = FlexiObjectSpawn.get_nearest_player_obj(transform.position, false);
		}
		else
		{
			final_target_obj = FlexiObjectSpawn.get_nearest_player_obj(transform.position, true);
		}
		if (final_target_obj)
		{
			final_obj_distance = (final_target_obj.transform.position - this.transform.position).magnitude;
			if (current_state == AI_STATE_ASSAULT)
			{
				destination_pos = final_target_obj.transform.position;
			}
		}
	}

	/// <summary>
	/// A new action is chosen on every call but carried out only when is_attack_available allows
	/// it. Wall actions damage the chunk at the sampled block position. _HIT_FLOOR and _ROARING
	/// have no branch here, so for them only the timestamp and animation run.
	/// </summary>
	void manage_attack()
	{
		if (is_boss_attack)
		{
			attack_action = chose_attack_action_boss();
		}
		else
		{
			attack_action = chose_attack_action();
		}
		if (is_attack_available())
		{
			if (attack_action == _WALL_UP)
			{
				MyWorld.chunk_damage(5, forward_up_bk_pos, false);
			}
			else if (attack_action == _WALL_FRONT)
			{
				MyWorld.chunk_damage(5, forward_bk_pos, false);
			}
			else if (attack_action == _NORMAL_MELEE && final_target_obj)
			{
				BulletMes _b_mes = BulletMes.create_mes(-2, 0, attack_damage, transform.position, -2, transform.position);
				// DontRequireReceiver lets the melee hit land on targets with no Damage handler
				// without raising an error.
				final_target_obj.SendMessage("Damage", _b_mes, SendMessageOptions.DontRequireReceiver);//アタッチされてない場所にSend送ると死ぬ
			}
			else if (attack_action == _FIRE && final_target_obj)
			{
				shoot_enemy_fire();
			}
			last_attack_time = passed_time;
			if (animator)
			{
				manage_attack_animation();
			}
		}
	}

	/// <summary>
	/// The gap must exceed attack_inteval strictly. Example: last attack at 5 and now 8 gives 3,
	/// which is not greater than 3, so no attack yet; at 8.1 the attack is allowed.
	/// </summary>
	bool is_attack_available()
	{
		if (attack_action != _NO_ATTACK && passed_time - last_attack_time > attack_inteval)
		{//攻撃間隔が十分
			return true;
		}
		return false;
	}

	//ゾンビの照準の角度を計算して、適した角度の弾を発射する
	void shoot_enemy_fire()
	{
		// Spawned 1.5 units above the feet and aimed 1 unit above the target's origin, with -2 as
		// owner.
		GameObject _e_fireObj = Instantiate(flexi_prefab_manager.SP.enemy_bullets[9], transform.position + new Vector3(0, 1.5f, 0), transform.rotation);
		EnemyFire _e_fire = _e_fireObj.GetComponent<EnemyFire>();
		_e_fire.set_info(-2, 0, attack_damage, -2);
		_e_fire.is_enemy_bullet = true;
		_e_fireObj.transform.LookAt(final_target_obj.transform.position + new Vector3(0, 1, 0));
	}

	/// <summary>
	/// The server plays the attack locally and also tells clients; RpcAttackAnim returns early on
	/// the server to avoid doing it twice.
	/// </summary>
	void manage_attack_animation()
	{
		animator.SetBool(FlexiHash.anim_is_attack, true);
		if (FlexiNetworkManager.is_server())
		{
			RpcAttackAnim();
		}
		if (is_boss_attack)
		{
			animator.SetInteger(FlexiHash.anim_attack_type, this.get_boss_attack_anim_type(this.attack_action));

		}
	}

	/// <summary>
	/// Maps roaring to 2, hit floor to 1 and every other action to 0 for the animator attack type.
	/// </summary>
	int get_boss_attack_anim_type(int p_attack_action)
	{
		if (p_attack_action == _ROARING)
		{
			return 2;
		}
		else if (p_attack_action == _HIT_FLOOR)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Fires when rounds remain, the target is visible and shoot_interval has passed. Rockets are
	/// spawned only where the peer is not a client; plain bullets are spawned on each peer that
	/// runs this. Example: size 3 gives three shots at least 0.5 s apart, then a 3 s reload.
	/// </summary>
	void manage_shoot()
	{
		if (shoot_mag > 0 && is_shooting && passed_time - last_shoot_time > shoot_interval && shoot_mag > 0)
		{//射撃できる状態
		 //撃つ
			if (is_rocket_mode)
			{
				if (!FlexiNetworkManager.is_client())
				{
					shoot_rocket();
				}
			}
			else
			{
				shoot_bullet();
			}
			last_shoot_time = passed_time;
			shoot_mag--;
			if (shoot_mag <= 0)
			{//弾切れ
				last_reload_time = passed_time;
				animator.SetBool(FlexiHash.anim_is_reload, true);
				if (FlexiNetworkManager.is_server())
				{
					RpcStartReloadAnim();
				}
				animator.SetBool(FlexiHash.anim_is_crouch, true);

				if (this.is_evade)
				{
					change_state(AI_STATE_EVADE);
				}
			}
		}
	}

	/// <summary>
	/// Refills the magazine once reload_duration has passed since it ran dry. Clients in rocket
	/// mode return early.
	/// </summary>
	void manage_reload()
	{
		if (FlexiNetworkManager.is_client() && is_rocket_mode)
		{
			return;
		}

		if (shoot_mag <= 0 && passed_time - last_reload_time > reload_duration)
		{//弾切れしてからリロードが終わった
			shoot_mag = shoot_mag_size;
			animator.SetBool(FlexiHash.anim_is_reload, false);
			if (FlexiNetworkManager.is_server())
			{
				RpcEndReloadAnim();
			}
			animator.SetBool(FlexiHash.anim_is_crouch, false);
		}
	}

	/// <summary>
	/// The server skips this because it already set the flag in manage_attack_animation; the reload
	/// RPCs below follow the same pattern.
	/// </summary>
	[ClientRpc]
	void RpcAttackAnim()
	{
		if (HandOff(nameof(RpcAttackAnim))) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		animator.SetBool(FlexiHash.anim_is_attack, true);
	}

	/// <summary>
	/// is_stop_move sends these two RPCs only when the synced flag differs from the wanted value,
	/// so one RPC goes out per change.
	/// </summary>
	[ClientRpc]
	void RpcStopMove()
	{
		if (HandOff(nameof(RpcStopMove))) return;
		this.stop_move_flg = true;
	}

	[ClientRpc]
	void RpcStartMove()
	{
		if (HandOff(nameof(RpcStartMove))) return;
		this.stop_move_flg = false;
	}

	[ClientRpc]
	void RpcStartReloadAnim()
	{
		if (HandOff(nameof(RpcStartReloadAnim))) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		animator.SetBool(FlexiHash.anim_is_reload, true);
	}

	[ClientRpc]
	void RpcEndReloadAnim()
	{
		if (HandOff(nameof(RpcEndReloadAnim))) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		animator.SetBool(FlexiHash.anim_is_reload, false);
	}

	/// <summary>
	/// Bullet damage is 0.4 times attack_damage; for example, 5 gives 2.
	/// </summary>
	void shoot_bullet()
	{
		Vector3 pos = this.shoot_point.position + new Vector3(0, 0.2f, 0);//それぽかった場所が目になってるので、目線に近い場所から撃つ
		GameObject obj = Instantiate(
			flexi_prefab_manager.SP.enemy_bullets[shoot_prefab_index]
			, pos, Quaternion.identity
		);
		obj.transform.LookAt(this.final_target_obj.transform.position + new Vector3(0, 1.1f, 0));//Y修正、捉えてね？足元に居る不思議
		FlexiBulletController _fbc = obj.GetComponent<FlexiBulletController>();
		_fbc.Damage = this.attack_damage * 0.4f;//乱暴					
	}

	/// <summary>
	/// Rockets deal 3 times attack_damage with a blast radius of 4. The server also spawns them on
	/// the network so clients see them.
	/// </summary>
	void shoot_rocket()
	{
		Vector3 pos = this.shoot_point.position + new Vector3(0, 0.2f, 0);//それぽかった場所が目になってるので、目線に近い場所から撃つ
		GameObject obj = Instantiate(
			flexi_prefab_manager.SP.enemy_bullets[this.shoot_prefab_index]
			, pos, Quaternion.identity
		);
		obj.transform.LookAt(this.final_target_obj.transform.position + new Vector3(0, 1.1f, 0));//Y修正、捉えてね？足元に居る不思議
		obj.layer = 17;
		FlexiRocket _flexiRocket = obj.GetComponent<FlexiRocket>();
		_flexiRocket.set_info(-2, 105, this.attack_damage * 3, -2);//乱暴
		_flexiRocket.is_enemy_bullet = true;
		_flexiRocket.impulseForce = 40;
		_flexiRocket.Radius = 4;
		if (FlexiNetworkManager.is_server())
		{
			NetworkServer.Spawn(obj);
		}
	}

	/// <summary>
	/// Shows the ground-slam effect and runs the same explosion as TNT deaths, with owner and team
	/// -2.
	/// </summary>
	void OnHitFloorAttack()
	{
		GameObject _effectObj = Instantiate(flexi_prefab_manager.SP.enemy_bullets[5], this.transform.position, Quaternion.identity);
		this.do_explosion(-2, -2);
	}

	/// <summary>
	/// Coroutine that runs only where the peer is not a client. It spreads roaring_fire_count shots
	/// over 2.5 seconds. Example: a count of 2 gives shots at 0 s and 1.25 s. It stops if the unit
	/// dies between shots.
	/// </summary>
	IEnumerator shoot_roaring_fire()
	{
		if (FlexiNetworkManager.is_client())
		{
			yield break;
		}
		float _interval = 2.5f / roaring_fire_count;
		for (float i = 0; i < roaring_fire_count; i++)
		{
			if (is_dead)
			{
				yield break;
			}
			shoot_roaring_fire_bullet();
			yield return new WaitForSeconds(_interval);
		}
	}

	/// <summary>
	/// Without a target no shot is made; each shot deals half of attack_damage.
	/// </summary>
	void shoot_roaring_fire_bullet()
	{
		if (final_target_obj == null)
		{
			return;
		}
		Vector3 pos = this.shoot_point.position;
		GameObject obj = Instantiate(
			flexi_prefab_manager.SP.enemy_bullets[this.shoot_prefab_index]
			, pos, Quaternion.identity
		);
		obj.transform.LookAt(final_target_obj.transform.position);
		obj.layer = 17;
		FlexiRocket _flexiRocket = obj.GetComponent<FlexiRocket>();
		_flexiRocket.set_info(-2, 0, this.attack_damage * 0.5f, -2);
		_flexiRocket.is_enemy_bullet = true;
		if (FlexiNetworkManager.is_server())
		{
			NetworkServer.Spawn(obj);
		}
	}

	/// <summary>
	/// Decides whether to halt this tick, in priority order. Melee range halts first. An evader
	/// then halts on arriving within 0.5 units; if the target can see that spot, it picks a new
	/// one. A gunner halts while it has rounds or the target is within shoot_range_min. Anything
	/// else, including an evader still travelling, means move.
	/// </summary>
	bool is_stop_move()
	{
		if (this.attack_action == _NORMAL_MELEE)
		{
			if (FlexiNetworkManager.is_server() && !stop_move_flg)
			{
				this.RpcStopMove();
			}
			return true;
		}
		else if (current_state == AI_STATE_EVADE)
		{
			if (Vector3.Distance(transform.position, destination_pos) <= 0.5f)
			{//接近
				if (between_no_wall(transform.position + new Vector3(0, 0.5f, 0), final_target_obj.transform.position + new Vector3(0, 0.5f, 0)))
				{
					update_evade_pos();
				}
				if (FlexiNetworkManager.is_server() && !stop_move_flg)
				{
					this.RpcStopMove();
				}
				return true;
			}
		}
		else if (this.is_shooting)
		{
			if (this.shoot_mag > 0 || this.final_obj_distance <= this.shoot_range_min)
			{//弾がある、射程外
				if (FlexiNetworkManager.is_server() && !stop_move_flg)
				{
					this.RpcStopMove();
				}
				return true;
			}
		}//弾切れかつ接近攻撃ができない
		if (FlexiNetworkManager.is_server() && stop_move_flg)
		{
			this.RpcStartMove();
		}
		return false;
	}

	/// <summary>
	/// Skips a waypoint early. When within nextWaypointDistanceLong of the current waypoint, it
	/// probes the block one path step ahead of the body at height 0.2. Example: waypoints (3,0,3)
	/// then (4,0,3) probe position + (1, 0.2, 0). Air, -1 or an object block there means it can cut
	/// across.
	/// </summary>
	bool is_cut_enable()
	{
		if (currentWaypoint + 1 < this.path.vectorPath.Count && Vector3.Distance(transform.position, this.path.vectorPath[currentWaypoint]) < nextWaypointDistanceLong)
		{
			Vector3 _next_bk_pos = this.transform.position + new Vector3(
				this.path.vectorPath[currentWaypoint + 1].x - this.path.vectorPath[currentWaypoint].x
				, 0.2f,
				this.path.vectorPath[currentWaypoint + 1].z - this.path.vectorPath[currentWaypoint].z
			);
			int _next_bk = MyWorld.getCurrentBlock(_next_bk_pos);
			if (_next_bk == -1 || _next_bk == 0 || flexi_block_util.is_object(_next_bk))
			{//次WPの方角が、壁以外である時
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The facing direction is target_pos flattened to XZ and normalized, and the probes sit one
	/// unit ahead at several heights. If target_pos shares the body's x and z, the direction is
	/// zero and every probe lies above the body.
	/// </summary>
	void watch_block()
	{
		Vector3 _look_point;
		Vector3 _look_vec = new Vector3(this.target_pos.x - this.transform.position.x, 0, this.target_pos.z - this.transform.position.z);
		_look_point = _look_vec.normalized;	//向かう方向
		this.forward_bk_pos = this.transform.position + new Vector3(0, 0.4f, 0) + _look_point;//足から膝程度にしたrayを飛ばす
		this.forward_up_bk_pos = this.transform.position + new Vector3(0, 1.75f, 0) + _look_point;
		this.forward_up2_bk_pos = this.transform.position + new Vector3(0, 2.75f, 0) + _look_point;//高い壁判定用
		this.jump_bk_pos = this.transform.position + new Vector3(0, 0.07f, 0) + _look_point;//地面直近
		this.current_bk = MyWorld.getCurrentBlock(this.transform.position + new Vector3(0, 0.5f, 0));//腰部分
		this.forward_bk = MyWorld.getCurrentBlock(this.forward_bk_pos);
		this.forward_up_bk = MyWorld.getCurrentBlock(this.forward_up_bk_pos);
		this.forward_up2_bk = MyWorld.getCurrentBlock(this.forward_up2_bk_pos);
		this.jump_bk = MyWorld.getCurrentBlock(this.jump_bk_pos);
		this.up_bk = MyWorld.getCurrentBlock(this.transform.position + new Vector3(0, 2.5f, 0));//頭上
	}

	/// <summary>
	/// Searches rings of growing XZ Manhattan distance i, from 1 to 4, with j + k == i. Each pair
	/// tries the mirrored sign combinations on the same, upper and lower layer. The k != 0 and j !=
	/// 0 guards skip a mirror equal to the first candidate. It returns the first spot that passes
	/// can_evade_pos, or Vector3.zero if none is found within 4 cells.
	/// </summary>
	Vector3 find_evade_pos()
	{
		Vector3 _current_bk_pos = MyWorld.getCurrentBlockPos(transform.position + new Vector3(0, 0.5f, 0));
		int _x = (int)(_current_bk_pos.x);
		int _y = (int)(_current_bk_pos.y);
		int _z = (int)(_current_bk_pos.z);
		for (int i = 1; i < 5; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				//j回転していないXZ面
				for (int k = 0; k < 5; k++)
				{
					if (i == j + k)
					{
						if (can_evade_pos(_x + j, _y, _z + k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x + j, _y, _z + k));
						}
						else if (can_evade_pos(_x - j, _y, _z - k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x - j, _y, _z - k));
						}
						else if (k != 0 && can_evade_pos(_x + j, _y, _z - k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x + j, _y, _z - k));
						}
						else if (j != 0 && can_evade_pos(_x - j, _y, _z + k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x - j, _y, _z + k));
						}
						else if (can_evade_pos(_x + j, _y + 1, _z + k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x + j, _y + 1, _z + k));
						}
						else if (can_evade_pos(_x - j, _y + 1, _z - k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x - j, _y + 1, _z - k));
						}
						else if (k != 0 && can_evade_pos(_x + j, _y + 1, _z - k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x + j, _y + 1, _z - k));
						}
						else if (j != 0 && can_evade_pos(_x - j, _y + 1, _z + k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x - j, _y + 1, _z + k));
						}
						else if (can_evade_pos(_x + j, _y - 1, _z + k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x + j, _y - 1, _z + k));
						}
						else if (can_evade_pos(_x - j, _y - 1, _z - k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x - j, _y - 1, _z - k));
						}
						else if (k != 0 && can_evade_pos(_x + j, _y - 1, _z - k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x + j, _y - 1, _z - k));
						}
						else if (j != 0 && can_evade_pos(_x - j, _y - 1, _z + k))
						{
							return MyWorld.getBlockRealPos(new Vector3(_x - j, _y - 1, _z + k));
						}
					}
				}
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// A spot needs air in the cell and the one above, and a non-air block below. It also needs the
	/// line from the spot to the target's body to be blocked. final_target_obj must be set.
	/// </summary>
	bool can_evade_pos(int p_x, int p_y, int p_z)
	{
		int current = MyWorld.getBlock(p_x, p_y, p_z);
		if (current != 0)
		{
			return false;
		}
		int up = MyWorld.getBlock(p_x, p_y + 1, p_z);
		if (up != 0)
		{
			return false;
		}
		int down = MyWorld.getBlock(p_x, p_y - 1, p_z);
		if (down == 0)
		{//地面、undergroundであることも判定すべきだけど難しい、現在	0が空気 = 下に何もないと移動しない
			return false;
		}
		Vector3 _e_body_pos = MyWorld.getBlockRealPos(new Vector3(p_x, p_y + 1, p_z));
		Vector3 _target_body_pos = this.final_target_obj.transform.position + new Vector3(0, 1, 0);
		if (!between_no_wall(_e_body_pos, _target_body_pos))
		{//視線が壁に遮られている、今の場所を基準にする
			return true;
		}
		return false;
	}

	/// <summary>
	/// The range is checked before the null check, so a missing target stays out through the
	/// initial 9999.9 distance. On first sight, last_shoot_time is pushed back one second. With
	/// shoot_interval 0.5 the first shot can then fire at once.
	/// </summary>
	bool can_shoot_target()
	{
		if (this.final_obj_distance > this.shoot_range)
		{//射程が遠い
			return false;
		}
		if (final_target_obj == null)
		{
			return false;
		}
		Vector3 _e_body_pos = this.transform.position + new Vector3(0, 1, 0);
		Vector3 _target_body_pos = this.final_target_obj.transform.position + new Vector3(0, 1, 0);
		if (between_no_wall(_e_body_pos, _target_body_pos))
		{//視線が壁に遮られていない
			if (!this.is_shooting)
			{//半端に撃ちたい、初回はディレイを減らす
				last_shoot_time = passed_time - 1;
			}
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// True only when the first thing the ray hits within shoot_range is tagged "Player" or sits on
	/// layer 25. A miss, a target beyond shoot_range or any other hit returns false.
	/// </summary>
	bool between_no_wall(Vector3 p_start_pos, Vector3 p_target_pos)
	{
		Ray ray = new Ray(p_start_pos, p_target_pos - p_start_pos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, shoot_range, -1619591169))
		{
			if (hit.transform.tag == "Player" || hit.transform.gameObject.layer == 25)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Entering evade picks a hiding spot right away and starts the evade_duration timer; assault
	/// needs no setup.
	/// </summary>
	void change_state(int p_state)
	{
		current_state = p_state;
		if (current_state == AI_STATE_ASSAULT)
		{
		}
		else if (current_state == AI_STATE_EVADE)
		{
			this.update_evade_pos();
			last_evade_time = passed_time;
		}
	}

	void update_evade_pos()
	{
		Vector3 _evade_pos = find_evade_pos();
		// Zero stays zero so that no path is requested when no spot was found.
		destination_pos = _evade_pos == Vector3.zero ? Vector3.zero : _evade_pos + new Vector3(0, -1, 0);
	}

	/// <summary>
	/// Returns to assault once evade_duration seconds have passed since the evade began.
	/// </summary>
	void manage_evade()
	{
		if (current_state != AI_STATE_ASSAULT && passed_time - last_evade_time >= evade_duration)
		{
			change_state(AI_STATE_ASSAULT);
		}
	}

	/// <summary>
	/// Clients overwrite their transform, velocity and target_pos with the host's values.
	/// target_pos then drives their block probes and jump checks, because look_at_target does not
	/// aim on clients.
	/// </summary>
	[ClientRpc(channel = 3)]
	void RpcSetTargetPos(Vector3 my_pos, Quaternion my_rot, Vector3 p_vel, Vector3 t_pos)
	{
		if (HandOff(nameof(RpcSetTargetPos), my_pos, my_rot, p_vel, t_pos)) return;
		if (FlexiNetworkManager.is_client())
		{
			this.transform.position = my_pos;
			this.transform.rotation = my_rot;
			this.rigidbody.velocity = p_vel;
			this.target_pos = t_pos;
		}
	}

	/// <summary>
	/// Client-side death. The is_dead guard makes repeated RPCs harmless, and is_rpc_death makes
	/// the later death effects skip damage and early destruction.
	/// </summary>
	void exec_death(int p_death_weapon_id)
	{
		if (!is_dead)
		{
			//死体になる
			this.play_ragdoll();
			hp = 0;
			is_dead = true;
			is_rpc_death = true;
			this.death_weapon_id = p_death_weapon_id;
		}
	}

	/// <summary>
	/// The server already ran the death through handle_damage_death, so only clients act on this.
	/// </summary>
	[ClientRpc]
	void RpcDeath(int p_death_weapon_id)
	{
		if (HandOff(nameof(RpcDeath), p_death_weapon_id)) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		exec_death(p_death_weapon_id);
	}

	[ClientRpc]
	void RpcDeathOwner(int ow, int destroy_point, int p_death_weapon_id)
	{
		if (HandOff(nameof(RpcDeathOwner), ow, destroy_point, p_death_weapon_id)) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		exec_death(p_death_weapon_id);
	}

	void decrement_zombie_count()
	{
		exist_zombies_num--;
	}

	/// <summary>
	/// Only the host computes stop_move_flg; clients use the synced value.
	/// </summary>
	bool is_local_stop_management()
	{
		if (FlexiNetworkManager.is_client())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Guarded by is_dead, so it runs once per unit. The server mirrors the death to clients, and
	/// bosses also report a kill to the mission manager.
	/// </summary>
	void force_death()
	{
		if (is_dead)
		{
			return;
		}
		exec_force_death();
		if (FlexiNetworkManager.is_server())
		{
			this.RpcForceDeath();
		}
		if (is_boss)
		{
			FlexiMissionManager.SP.enemy_killed(0, this.zombie_type);
		}
	}

	/// <summary>
	/// Unlike exec_death, this sets no is_rpc_death or weapon id and awards no score.
	/// </summary>
	void exec_force_death()
	{
		//死体になる
		this.play_ragdoll();
		hp = 0;
		is_dead = true;
	}

	[ClientRpc]
	void RpcForceDeath()
	{
		if (HandOff(nameof(RpcForceDeath))) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		exec_force_death();
	}

	/// <summary>
	/// passed_time grows by the physics step on every tick, and check_death runs even for dead
	/// units to count down the body. The one-time death effect is gated by is_death_force, which
	/// play_ragdoll sets.
	/// </summary>
	void FixedUpdate()
	{
		passed_time += Time.deltaTime;
		frame_count++;
		check_death();
		if (is_dead)
		{
			//エフェクト表示
			if (is_death_force)
			{
				decrement_zombie_count();
				death_effect(-2);
				is_death_force = false;
			}
			return;
		}
		// By operator precedence, the timeout applies only to non-boss, non-NPC units. Falling
		// below y = -3 kills any unit, bosses and NPCs included.
		if (passed_time >= suicide_time && !is_boss && !is_npc || this.transform.position.y <= -3)
		{
			force_death();
		}
		if (is_npc)
		{
			return;
		}
		// The movement part runs on every second physics tick.
		if (frame_count % 2 != 0)
		{
			return;
		}//全機能２フレ/回になる。乱暴
		if (!FlexiNetworkManager.is_client())
		{//経路探索
			if (!this.manage_pathfinding())
			{
				return;
			}
			// During melee, target_pos keeps its last value instead of the current waypoint.
			if (this.attack_action != _NORMAL_MELEE)
			{
				this.target_pos = this.path.vectorPath[currentWaypoint];	//経路の目的地を見る
			}
			if (FlexiNetworkManager.is_server())
			{
				this.sync_position();
			}
		}//クライアントじゃない
		h = 0.5f;
		if (is_local_stop_management())
		{
			this.stop_move_flg = is_stop_move();
		}
		if (stop_move_flg)
		{
			v = 0;
		}
		else
		{
			v = 0.5f;
		}
		check_current_block();
		look_at_target();
		if (animator)
		{
			manage_animations();
		}
		// The waypoint index is reset and a new path is requested on every movement tick, so the
		// route follows a moving destination.
		currentWaypoint = 0;
		if (destination_pos != Vector3.zero)
		{
			seeker.StartPath(transform.position, destination_pos, OnPathComplete);
		}
	} //FixedUpdate() end

	/// <summary>
	/// Returns true when the unit may move this tick. With no path yet it returns false. An index
	/// past the path's end with a destination set requests a new path and returns false. After a
	/// waypoint is passed it also returns false, unless the unit is in melee.
	/// </summary>
	bool manage_pathfinding()
	{
		if (this.path == null)
		{//経路がまだ取れていない
			return false;
		}
		if (destination_pos != Vector3.zero && currentWaypoint >= this.path.vectorPath.Count)
		{//目的地が存在するのに経路がセットされていない
			currentWaypoint = 0;
			seeker.StartPath(transform.position, destination_pos, OnPathComplete);
			return false;
		}
		//移動すれば次の地点にたどり着ける予定かどうか
		if (this.is_cut_enable())
		{
			currentWaypoint++;
			if (this.attack_action != _NORMAL_MELEE)
			{//移動
				return false;
			}
		}
		else if (currentWaypoint < this.path.vectorPath.Count && Vector3.Distance(transform.position, this.path.vectorPath[currentWaypoint]) < nextWaypointDistance)
		{//現在地点とWPへのベクトルの近さ
			currentWaypoint++;
			if (this.attack_action != _NORMAL_MELEE)
			{//移動
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Throttles position RPCs by accumulated time. Example: if each call adds 0.02, two calls
	/// reach 0.04, still below 0.0403, so the third call sends and resets.
	/// </summary>
	void sync_position()
	{
		next_rpc_time += Time.deltaTime;
		if (next_rpc_time >= 0.0403f)
		{
			RpcSetTargetPos(transform.position, transform.rotation, this.rigidbody.velocity, target_pos);
			next_rpc_time = 0;
		}
	}

	/// <summary>
	/// Lifts the body one unit when the waist block is solid terrain. Air, -1, object, real-object
	/// and rotatable blocks, and block id 8, leave it in place.
	/// </summary>
	void check_current_block()
	{
		if (current_bk == -1 || current_bk == 0
			|| flexi_block_util.is_real_obj(current_bk) || flexi_block_util.is_object(current_bk) || flexi_block_util.is_rotatable(current_bk))
		{

		}
		else if (current_bk != 8)
		{//気、水面に立つ時持ち上げる
			transform.position += new Vector3(0, 1, 0);
		}
	}

	/// <summary>
	/// Only non-clients choose a facing. Bosses freeze during attack lockouts, shooters face the
	/// target outside evade, and others face the next waypoint. Every peer then drops pitch and
	/// roll, keeping only yaw.
	/// </summary>
	void look_at_target()
	{
		if (!FlexiNetworkManager.is_client())
		{
			if (is_boss_attack)
			{
				if (passed_time - last_hit_floor_time < hit_floor_duration
				|| passed_time - last_roaring_time < roaring_duration)
				{

				}
				else
				{
					transform.LookAt(target_pos);
				}
			}
			else if (this.is_shooting && current_state != AI_STATE_EVADE)
			{
				transform.LookAt(this.final_target_obj.transform.position);
			}
			else
			{
				transform.LookAt(target_pos);
			}
		}
		transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
	}

	/// <summary>
	/// Feeds v to the animator and reads the state of both layers. otherMovesCurrentState keeps its
	/// previous value when the animator has a single layer.
	/// </summary>
	void manage_animations()
	{
		animator.SetFloat(FlexiHash.anim_speed, v);//移動判定
		this.baseCurrentState = animator.GetCurrentAnimatorStateInfo(0);	//アニメーターの状態（処理）を取得
		this.baseNextState = animator.GetNextAnimatorStateInfo(0);
		if (animator.layerCount > 1)
		{
			otherMovesCurrentState = animator.GetCurrentAnimatorStateInfo(1);
		}
		//歩き時の処理
		if (baseCurrentState.nameHash == FlexiHash.anim_base_walk || baseCurrentState.nameHash == FlexiHash.anim_base_slow_walk)
		{
			if (this.is_jump() && !animator.GetBool(FlexiHash.anim_jump))
			{//歩き状態でジャンプできるものがあるとき_
				animator.SetBool(FlexiHash.anim_jump, true);
				if (is_boss_attack)
				{
					transform.position -= transform.forward * 0.25f;
				}
				else
				{
					transform.position -= transform.forward * 0.05f;
				}
				// The upward push is jump_force and the sideways push is half of it. It points
				// from target_pos toward the body; with 280, that is 280 up and 140 along that
				// direction.
				rigidbody.AddForce(Vector3.up * jump_force + (transform.position - this.target_pos).normalized * (jump_force / 2));
			}
		}//歩く終わり
		else if (baseCurrentState.nameHash == FlexiHash.anim_base_jump)
		{//ジャンプ時の処理
			if (!animator.IsInTransition(0))
			{
				animator.SetBool(FlexiHash.anim_jump, false);
				transform.Rotate(new Vector3(0f, h * Time.deltaTime * rotSpeed * 0.5f, 0f));	//画像に合わせて回転
																								//Collider調整
				if (useCurves)
				{
					col.center = new Vector3(0, animator.GetFloat(FlexiHash.anim_collider_y), 0);
					col.height = animator.GetFloat(FlexiHash.anim_collider_height);
				}
			}
		}
		if (otherMovesCurrentState.nameHash == FlexiHash.anim_other_hit)
		{//爆発アニメーション終了
			animator.SetBool(FlexiHash.anim_is_hit, false);
		}
		if (this.is_boss_attack)
		{//ボスのアタック後処理
			if (otherMovesCurrentState.nameHash == FlexiHash.anim_other_attack || baseCurrentState.nameHash == FlexiHash.anim_base_jump_attack || baseCurrentState.nameHash == FlexiHash.anim_base_roaring)
			{
				animator.SetBool(FlexiHash.anim_is_attack, false);
			}
			if (baseCurrentState.nameHash == FlexiHash.anim_base_walk)
			{
				// A walking boss also moves forward 0.4 units on each movement tick, on top of
				// root motion.
				transform.Translate(Vector3.forward * 0.4f);
			}
		}
		else if (otherMovesCurrentState.nameHash == FlexiHash.anim_other_attack)
		{
			animator.SetBool(FlexiHash.anim_is_attack, false);
		}
	}

	/// <summary>
	/// Never jumps in the first 3 seconds of passed_time. Jumps when a solid, non-object block is
	/// ahead at ground level with clear headroom, unless in melee. Also jumps whenever the unit
	/// stands inside a rotatable block.
	/// </summary>
	bool is_jump()
	{
		//ゲーム開始時に誤作動して飛ぶ対策のためにハードコ
		if (passed_time < 3)
		{
			return false;
		}
		if (
			jump_bk != -1 && jump_bk != 0
			&& !flexi_block_util.is_real_obj(jump_bk) && !flexi_block_util.is_object(jump_bk)
			&& ((up_bk == 0 || flexi_block_util.is_object(up_bk)))
			)
		{
			if (attack_action != _NORMAL_MELEE)
			{
				return true;
			}
		}
		if (flexi_block_util.is_rotatable(current_bk))
		{//おがくずから出れなくなるのを防ぐため
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds animator root motion scaled by MoveSpeed to the rigidbody position, and applies the
	/// animator's rotation delta.
	/// </summary>
	void OnAvatarMove()
	{
		// 機械式の移動量にアニメーションによるRootモーションを反映させる
		this.rigidbody.position += animator.deltaPosition * MoveSpeed;
		this.transform.rotation *= animator.deltaRotation;
	}

	/// <summary>
	/// Starts counting once hp reaches zero. At destroy_count it removes the player lock-on
	/// indicators, then destroys the object.
	/// </summary>
	void check_death()
	{
		if (hp <= 0)
		{
			destroy_counter++;
			if (destroy_counter >= destroy_count)
			{
				//死体を消す処理
				ObjectMessage<TargetMessage>.SendMessage(gameObject, new TargetMessage(0, 0, 0));//削除対象インディケータを排除するメッセージ
				target_comp.clear_indicators();//プレイヤーがロックオンしていたものを削除
				Destroy(this.gameObject);
			}
		}
	}

	/// <summary>
	/// Local games send nothing, and clients attach the burn effect as a child, so it moves with
	/// the body.
	/// </summary>
	void just_burn()
	{
		if (!FlexiNetworkManager.is_local_game())
		{
			RpcJustBurn();
		}
	}

	[ClientRpc]
	void RpcJustBurn()
	{
		if (HandOff(nameof(RpcJustBurn))) return;
		if (FlexiNetworkManager.is_server())
		{
			return;
		}
		GameObject _obj = Instantiate(flexi_prefab_manager.SP.effect_prefabs[4], this.transform.position, Quaternion.identity);
		_obj.transform.parent = this.transform;//地子アタッチ
	}

	/// <summary>
	/// A hit counts as a head hit when it sits more than 1.2 units above the origin in local space.
	/// Because the test uses local space, object scale changes the threshold.
	/// </summary>
	public static bool is_head(Transform p_transform, Vector3 p_pos)
	{
		if (p_transform.InverseTransformPoint(p_pos).y > 1.2f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Relayed messages (is_rpc) reuse the head flag chosen by the sender. Local hits compute the
	/// flag from the hit position.
	/// </summary>
	public void Damage(BulletMes b_mes)
	{
		if (this.is_dead)
		{
			return;
		}
		if (b_mes.is_rpc)
		{	//不正ではない
			this.rpc_damage_owner(b_mes, true, b_mes.is_head);
			return;
		}
		bool _is_head = is_head(this.transform, b_mes.get_pos());
		this.rpc_damage_owner(b_mes, false, _is_head);
	}

	public void Damage(float p_damage)
	{
		this.rpc_damage(p_damage, false, false);
	}

	/// <summary>
	/// Expects [damage, x, y, z]; with fewer than 4 entries the hit is treated as a body hit.
	/// </summary>
	public void Damage(float[] _param)
	{
		bool _is_head;
		if (_param.Length >= 4)
		{
			_is_head = is_head(this.transform, new Vector3(_param[1], _param[2], _param[3]));
		}
		else
		{
			_is_head = false;
		}
		this.rpc_damage(_param[0], false, _is_head);
	}

	/// <summary>
	/// Every peer shows local hit feedback first. A client then relays the damage to the host
	/// through the local player and stops there. The host applies it, and a negative value only
	/// triggers knockback, with no death check.
	/// </summary>
	void rpc_damage(float p_damage, bool is_rpc, bool p_is_head)
	{
		handle_damage(p_damage, is_rpc, p_is_head, 0, -2, transform.position);
		if (FlexiNetworkManager.is_client())
		{
			vp_FPSPlayer.SP.self_mesh_comp.RelayEnemyDamage(this.netId, p_damage);
			return;
		}
		if (damage_management(p_damage, is_rpc))
		{
			return;
		}
		handle_damage_death(-2, 0);
	}

	/// <summary>
	/// Same flow as rpc_damage, but it carries the bullet's owner and weapon id through to scoring.
	/// </summary>
	void rpc_damage_owner(BulletMes b_mes, bool is_rpc, bool p_is_head)
	{
		float _damage = b_mes.get_damage();
		int _weapon_id = b_mes.weapon_id;
		int _owner = b_mes.owner;
		handle_damage(_damage, is_rpc, p_is_head, _weapon_id, _owner, b_mes.get_pos());
		if (FlexiNetworkManager.is_client())
		{
			vp_FPSPlayer.SP.self_mesh_comp.RelayEnemyDamage(this.netId, b_mes, p_is_head);
			return;
		}
		if (damage_management(_damage, is_rpc)/* 攻撃時ノックバック */)
		{
			return;
		}
		handle_damage_death(_owner, _weapon_id);
	}

	/// <summary>
	/// Head hits double damage only for local hits, because relayed damage was already doubled by
	/// the sender. Example: 3 becomes 6, and the indicator shows the value rounded up. The hit
	/// signal shows only for the local player's bullets.
	/// </summary>
	void handle_damage(float p_damage, bool is_rpc, bool p_is_head, int p_weapon_id, int b_owner, Vector3 p_damage_pos)
	{
		if (p_is_head && !is_rpc)
		{	//アニメーターで当たり判定位置を考慮する必要がある
			p_damage = p_damage * 2f;
		}
		//以下はRPC不要
		if (!is_rpc && p_damage >= 0)
		{//爆発でも発生
			DamageInd.spawn_damage_ind(transform.position + new Vector3(0, 1.5f, 0), (int)(Mathf.Ceil(p_damage)), p_is_head);
		}
		if (b_owner == FlexiNetworkManager.get_default_owner())
		{//プレイヤーの弾にしか反応しない
			MineGameController.disp_hit_signal();
		}
		GameObject _obj = Instantiate(flexi_prefab_manager.SP.effect_prefabs[10]
			, p_damage_pos, transform.rotation);
	}

	/// <summary>
	/// Returns true for negative damage, which means knockback only. Example: hp 6 of 6 hit for 2
	/// leaves 4, and the gauge and clients get 0.667. Bosses never play the hit animation.
	/// </summary>
	bool damage_management(float p_damage, bool is_rpc)
	{
		if (p_damage < 0)
		{//ダメージ負はノックバック処理
			play_sound(flexi_prefab_manager.SP.sounds[4]);
			return true;
		}
		play_sound(flexi_prefab_manager.SP.sounds[5]);
		hp = hp - p_damage;
		this.target_comp.set_target_health(hp / max_hp);
		if (FlexiNetworkManager.is_server())
		{
			this.RpcRefreshHealth(hp / max_hp);
		}
		if (animator && !animator.GetBool(FlexiHash.anim_is_hit))
		{
			if (!this.is_boss_attack)
			{
				animator.SetBool(FlexiHash.anim_is_hit, true);
			}
		}
		return false;
	}

	/// <summary>
	/// The is_dead guard means only the first lethal hit awards score and sends the death to
	/// clients.
	/// </summary>
	void handle_damage_death(int b_owner, int p_weapon_id)
	{
		if (hp <= 0 && !is_dead)
		{
			//死体になる
			this.play_ragdoll();
			is_dead = true;

			this.killer_np = b_owner;

			int point_amount = this.get_destroy_point_amount();
			//スコアボードに乗る内容をここで決める

			FlexiScoreManager.SP.increment_destroy_point(
				b_owner
				, point_amount
				, p_weapon_id
				, this.zombie_type
				, level);

			this.death_weapon_id = p_weapon_id;

			if (FlexiNetworkManager.is_server())
			{
				this.RpcDeathOwner(b_owner, point_amount, this.death_weapon_id);
			}
		}
	}

	/// <summary>
	/// Strong units give 2 points when strong_amount is exactly 2 and 3 for any other amount;
	/// normal units give 1.
	/// </summary>
	int get_destroy_point_amount()
	{
		if (is_strong)
		{
			if (strong_amount == 2)
			{
				return 2;
			}
			return 3;
		}
		return 1;
	}

	/// <summary>
	/// The host already updated its gauge in damage_management.
	/// </summary>
	[ClientRpc]
	public void RpcRefreshHealth(float p_health)
	{
		if (HandOff(nameof(RpcRefreshHealth), p_health)) return;
		if (this.isServer)
		{
			return;
		}
		this.target_comp.set_target_health(p_health);//クライアント用ゲージ補正
	}

	/// <summary>
	/// Removes the physics body, collider, animators and gauge, and enables child colliders for the
	/// ragdoll. is_death_force tells FixedUpdate to run the death effect once. The new tag keeps
	/// the body out of searches for "enemy".
	/// </summary>
	public void play_ragdoll()
	{
		Destroy(GetComponent<Rigidbody>());
		Destroy(col);
		Destroy(GetComponent<NetworkAnimator>());
		Destroy(animator);
		Destroy(target_comp);//ゲージ即死を避ける
		var childColliders = GetComponentsInChildren<Collider>();
		foreach (var c in childColliders)
		{
			c.enabled = true;
		}
		is_death_force = true;
		gameObject.tag = "dead_player";
		if (is_boss)
		{
			FlexiSeManager.SP.play_se(7);
		}
	}

	private void death_effect(int p_team_id)
	{
		// Weapon id 116 swaps the skin material. Any other weapon throws every child rigidbody
		// upward with a force of 1000.
		if (death_weapon_id == 116)
		{
			Transform _cm_tran = transform.Find("CharacterMesh");
			SkinnedMeshRenderer _s_mr = _cm_tran.GetComponent<SkinnedMeshRenderer>();
			_s_mr.material = flexi_material_manager.SP.chara_skins[7];
		}
		else
		{
			foreach (Collider _c in this.GetComponentsInChildren<Collider>())
			{
				Rigidbody _r = _c.GetComponent<Rigidbody>();
				if (_r != null)
				{
					_r.AddForce(Vector3.up * 1000);
				}
			}
		}
		// Explosion and poison effects run only for deaths before suicide_time, so timed-out units
		// die quietly.
		if (this.is_tnt && passed_time < suicide_time)
		{
			//エフェクト付き爆発

			exp_effect(killer_np, p_team_id);
		}
		if (this.is_poison && passed_time < suicide_time)
		{
			poison_effect();
		}
		FlexiObjectSpawn.SP.gene_drop_item(this.transform.position);
	}

	/// <summary>
	/// Spawns one effect and three enemy projectiles around the body. A host-side death destroys
	/// the body at once; a client-side death keeps it for check_death.
	/// </summary>
	void poison_effect()
	{
		GameObject _eff = (GameObject)Instantiate(
			flexi_prefab_manager.SP.effect_prefabs[0]
			, this.transform.position, transform.rotation);
		GameObject _eff2 = (GameObject)Instantiate(
			flexi_prefab_manager.SP.enemy_bullets[2]
			, this.transform.position + new Vector3(0, 0, 0.2f), transform.rotation);
		GameObject _eff3 = (GameObject)Instantiate(
			flexi_prefab_manager.SP.enemy_bullets[2]
			, this.transform.position + new Vector3(0.2f, 0, -0.1f), transform.rotation);
		GameObject _eff4 = (GameObject)Instantiate(
			flexi_prefab_manager.SP.enemy_bullets[2]
			, this.transform.position + new Vector3(-0.2f, 0, -0.2f), transform.rotation);
		if (this.is_rpc_death)
		{
			return;
		}
		Destroy(this.gameObject);
	}

	//爆発エフェクト
	private void exp_effect(int p_np, int p_team_id)
	{
		// Removes the lock-on indicators and destroys the object right after the blast, ahead of
		// check_death's countdown.
		do_explosion(p_np, p_team_id);
		ObjectMessage<TargetMessage>.SendMessage(gameObject, new TargetMessage(0, 0, 0));//削除対象インディケータを排除するメッセージ
		target_comp.clear_indicators();//プレイヤーがロックオンしていたものを削除
		Destroy(this.gameObject);
	}

	/// <summary>
	/// The visual effect plays on every peer, but only non-RPC deaths apply ExpDamage within
	/// DamageRadius, so damage is dealt once.
	/// </summary>
	private void do_explosion(int p_np, int p_team_id)
	{
		FlexiObjectSpawn.SP.common_effect(0, transform.position, Quaternion.identity);//爆発エフェクト
		if (this.is_rpc_death)
		{
			return;
		}
		FlexiExplosion.calc_exp_effect(0, this.ExpDamage, this.transform.position, DamageRadius, p_np, p_team_id);
	}

	/// <summary>
	/// Replaces the single source's clip, so a new sound cuts off one that is still playing.
	/// </summary>
	private void play_sound(AudioClip p_clip)
	{
		audio_comp.clip = p_clip;
		audio_comp.Play();
	}
}
