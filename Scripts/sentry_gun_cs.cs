// The game's sentry_gun_cs: a sentry gun that shoots at the enemies in range until its ammo runs out; also the gun of an enemy airship, shooting at players.
using UnityEngine;
using UnityEngine.Networking;

public class sentry_gun_cs : NetworkBehaviour {

	// the block id of the sentry gun, the weapon its hits are scored to
	const int SENTRY_WEAPON_ID = 110;

	[SyncVar]
	public int team_id = -1;
	// the network player who put it (-2 nobody, as on an airship)
	[SyncVar]
	public int owner = -2;
	[SyncVar]
	public float attack_power;
	[SyncVar]
	public int stock_ammo;

	public float range = 30f;
	public float fire_interval = 0.2f;
	// the muzzle's height above the gun's base
	public float muzzle_height = 1f;

	bool is_enemy_ship_gun;
	float next_fire_time;

	/// <summary>
	/// Rides the airship at the given local position; its gun shoots at the players, with no
	/// magazine to run out.
	/// </summary>
	public void set_as_enemy_ship_gun(GameObject p_ship, Vector3 p_local_pos) {
		is_enemy_ship_gun = true;
		owner = -2;
		team_id = -2;
		transform.SetParent(p_ship.transform);
		transform.localPosition = p_local_pos;
	}

	// the shop's preview model does not shoot
	public void disable_update() {
		enabled = false;
	}

	// Only the server or a local game shoots; hits and bullet lines reach clients by their own messages.
	void Update() {
		if (FlexiNetworkManager.is_client() || MineGameController.is_game_over) {
			return;
		}
		if (Time.time < next_fire_time || (!is_enemy_ship_gun && stock_ammo <= 0)) {
			return;
		}
		GameObject target = find_target();
		if (target == null) {
			return;
		}
		next_fire_time = Time.time + fire_interval;
		fire(target);
	}

	// The nearest enemy in range: players for an airship gun; zombies, and in PvP the other
	// team's players, for a player's sentry.
	GameObject find_target() {
		GameObject nearest = null;
		float nearest_dist = range;
		if (is_enemy_ship_gun || FlexiGameMode.is_pvp_mode()) {
			GameObject player = FlexiObjectSpawn.get_nearest_player_obj(transform.position, false, team_id, owner);
			if (player != null && Vector3.Distance(player.transform.position, transform.position) <= nearest_dist) {
				nearest = player;
				nearest_dist = Vector3.Distance(player.transform.position, transform.position);
			}
		}
		if (!is_enemy_ship_gun && FlexiGameController.exist_zombie_objs != null) {
			foreach (GameObject zombie in FlexiGameController.exist_zombie_objs) {
				// dead zombies are retagged
				if (zombie == null || !zombie.CompareTag("enemy")) {
					continue;
				}
				float dist = Vector3.Distance(zombie.transform.position, transform.position);
				if (dist <= nearest_dist) {
					nearest = zombie;
					nearest_dist = dist;
				}
			}
		}
		return nearest;
	}

	void fire(GameObject p_target) {
		Vector3 muzzle = transform.position + Vector3.up * muzzle_height;
		Vector3 hit_pos = p_target.transform.position + Vector3.up;
		transform.LookAt(new Vector3(hit_pos.x, transform.position.y, hit_pos.z));
		if (!is_enemy_ship_gun) {
			stock_ammo--;
		}
		FlexiObjectSpawn.SP.draw_bullet_line(new Vector3[] { muzzle, hit_pos });
		p_target.SendMessage("Damage", BulletMes.create_mes(owner, SENTRY_WEAPON_ID, attack_power, hit_pos, team_id, muzzle), SendMessageOptions.DontRequireReceiver);
	}
}
