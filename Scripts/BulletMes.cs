// The game's BulletMes: one hit's damage message, sent as the argument of SendMessage("Damage"); create_mes takes it from a pool.
using UnityEngine;

public class BulletMes {

	const int POOL_SIZE = 256;

	static BulletMes[] pool;
	static int pool_index;

	// the hitter's network player (-1 the local player of a local game, -2 the environment or an enemy)
	public int owner;
	public int weapon_id;
	// -1 and -2 hit every team (FlexiDamageHandler)
	public int team_id;
	// the launch point, sent with every damage message together with the hit position
	public Vector3 s_pos;
	// set by a receiver that got the hit relayed over the network, with the head flag found by the sender
	public bool is_rpc;
	public bool is_head;

	float damage;
	Vector3 pos;

	public BulletMes(int p_owner, int p_weapon_id, float p_damage, Vector3 p_pos, int p_team_id, Vector3 p_s_pos) {
		set_info(p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos);
	}

	/// <summary>
	/// Fills the pool the game scene takes its messages from. A message is used at once by its
	/// receiver, so one is reused after POOL_SIZE newer ones.
	/// </summary>
	public static void init_pool() {
		pool = new BulletMes[POOL_SIZE];
		for (int i = 0; i < POOL_SIZE; i++) {
			pool[i] = new BulletMes(-2, 0, 0f, Vector3.zero, -2, Vector3.zero);
		}
		pool_index = 0;
	}

	public static BulletMes create_mes(int p_owner, int p_weapon_id, float p_damage, Vector3 p_pos, int p_team_id, Vector3 p_s_pos) {
		if (pool == null) {
			init_pool();
		}
		BulletMes mes = pool[pool_index];
		pool_index = (pool_index + 1) % POOL_SIZE;
		mes.set_info(p_owner, p_weapon_id, p_damage, p_pos, p_team_id, p_s_pos);
		return mes;
	}

	void set_info(int p_owner, int p_weapon_id, float p_damage, Vector3 p_pos, int p_team_id, Vector3 p_s_pos) {
		owner = p_owner;
		weapon_id = p_weapon_id;
		damage = p_damage;
		pos = p_pos;
		team_id = p_team_id;
		s_pos = p_s_pos;
		is_rpc = false;
		is_head = false;
	}

	public float get_damage() {
		return damage;
	}

	// the hit position
	public Vector3 get_pos() {
		return pos;
	}
}
