/*
 * A burn effect placed under a target object. Every half second it sends a Damage message carrying
 * its stored BulletMes to its parent, unless is_just_burn is set. It destroys itself after 3
 * seconds. set_info builds that message.
 */
using UnityEngine;

public class FireBurning : MonoBehaviour {
	int weapon_id = 51;
	float damage = 3;

	float last_damage_time;
	float damage_interval;

	
	float cur_time;
	BulletMes b_mes;
	public bool is_just_burn;
	
	void Start () {
		cur_time = 0.0f;
		last_damage_time = 0.0f;
		damage_interval = 0.5f;
	}

	void Update () {
		cur_time += Time.deltaTime;
		// With a 0.5 s interval and a 3 s lifetime, this fires about five times, each just after a
		// multiple of 0.5 seconds.
		if(!is_just_burn && cur_time - last_damage_time > damage_interval)
		{
			last_damage_time = cur_time;
			transform.parent.SendMessage("Damage", b_mes, SendMessageOptions.DontRequireReceiver);
		}
		if(cur_time >= 3)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// This overload keeps the current damage value, which defaults to 3.
	/// </summary>
	public void set_info(int p_weapon_id, int p_owner, int p_team_id) {
		set_info(p_weapon_id, p_owner, damage, p_team_id);
	}

	public void set_info(int p_weapon_id, int p_owner, float p_damage, int p_team_id)
	{
		weapon_id = p_weapon_id;
		damage = p_damage;
		b_mes = new BulletMes(p_owner, p_weapon_id, p_damage, transform.position, p_team_id, transform.position);
	}
}
