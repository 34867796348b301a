// The game's TitanController: a vehicle the player boards (a titan, a car or a truck): its type, hp, seats and riders,
// the weapons its pilot takes over, and the messages the player and its scanner send it. A titan is carried by its
// pilot (vp_FPSPlayer makes it the player's child); a car or a truck is driven by its pilot's move keys.
using System;
using UnityEngine;
using UnityEngine.Networking;

public class TitanController : NetworkBehaviour
{
	public const int TYPE_NONE = 0;
	public const int TYPE_TITAN = 1;
	public const int TYPE_CAR = 2;
	public const int TYPE_TRUCK = 3;

	// seat 0 is the pilot's
	public const int POS_PILOT = 0;

	/// <summary>
	/// A seat: the object the rider follows, the camera's yaw range there, where the rider sits on the seat and
	/// where it gets off (an offset along the vehicle's right, up and forward axes).
	/// </summary>
	[Serializable]
	public class SeatInfo
	{
		public GameObject seat_obj;
		public Vector2 yaw_limit = new Vector2(-360f, 360f);
		public Vector3 ride_pos;
		public Quaternion ride_rot = Quaternion.identity;
		public Vector3 get_off_pos;
	}

	/// <summary>
	/// Who sits in a seat: the rider's network player (connection id; -1 in a local game) and its avatar's netId.
	/// </summary>
	public class RiderInfo
	{
		public int networkPlayer;
		public NetworkInstanceId netId;
	}

	public int titan_type = TYPE_TITAN;
	// the health gauge shows hp / 200
	[SyncVar]
	public float hp = 200f;
	public int max_riders = 1;
	public SeatInfo[] m_seat_info = new SeatInfo[0];
	// one entry a seat, null when the seat is free
	public RiderInfo[] m_riders;

	// the pilot's weapon slots while riding (UserPlayer.change_to_titan_weapons / back_to_player_weapons)
	public short[] weapon_slots = new short[8];
	public short[] weapon_slots_num = new short[8];
	public int[] weapon_slots_current_ammos = new int[8];
	public int[] weapon_slots_stock_ammos = new int[8];

	// driving a car or a truck: top speed (units a second), how fast it gets there, turn rate (degrees a second)
	public float max_speed = 12f;
	public float acceleration = 8f;
	public float turn_speed = 60f;
	float speed;
	public bool is_user_input;

	public GameObject highlight_obj;

	void Awake()
	{
		m_riders = new RiderInfo[max_riders];
	}

	// A client that sees the vehicle asks the server who sits in it.
	public override void OnStartClient()
	{
		if (FlexiNetworkManager.is_client() && FlexiMineController.SP != null) {
			FlexiMineController.SP.RequestSyncRiders(netId);
		}
	}

	/// <summary>
	/// The pilot's move keys drive the vehicle: forward and back speed it up or slow it down, left and right turn it.
	/// </summary>
	void Update()
	{
		if (!is_user_input) {
			return;
		}
		float throttle = 0f;
		float steer = 0f;
		if (cInput.GetKey("Forward")) {
			throttle += 1f;
		}
		if (cInput.GetKey("Back")) {
			throttle -= 1f;
		}
		if (cInput.GetKey("Left")) {
			steer -= 1f;
		}
		if (cInput.GetKey("Right")) {
			steer += 1f;
		}
		speed = Mathf.MoveTowards(speed, throttle * max_speed, acceleration * Time.deltaTime);
		transform.Rotate(0f, steer * turn_speed * Time.deltaTime, 0f);
		Vector3 move = transform.forward * speed;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null && !body.isKinematic) {
			move.y = body.velocity.y;
			body.velocity = move;
		} else {
			transform.position += move * Time.deltaTime;
		}
	}

	#region seats
	/// <summary>
	/// The first free seat, the pilot's first; -1 when all are taken.
	/// </summary>
	public int get_available_seat_index()
	{
		for (int i = 0; i < max_riders; i++) {
			if (m_riders[i] == null) {
				return i;
			}
		}
		return -1;
	}

	public bool can_sit(int p_seat_index)
	{
		return p_seat_index >= 0 && p_seat_index < max_riders && m_riders[p_seat_index] == null;
	}

	/// <summary>
	/// Only a rider of this vehicle may move, and only to a free seat.
	/// </summary>
	public bool can_change_seat(int p_np, int p_seat_index)
	{
		return get_seat_index(p_np) != -1 && can_sit(p_seat_index);
	}

	public void set_rider(int p_seat_index, int p_np)
	{
		m_riders[p_seat_index] = new RiderInfo();
		m_riders[p_seat_index].networkPlayer = p_np;
	}

	public void remove_rider_by_np(int p_np)
	{
		for (int i = 0; i < max_riders; i++) {
			if (m_riders[i] != null && m_riders[i].networkPlayer == p_np) {
				m_riders[i] = null;
			}
		}
	}

	private int get_seat_index(int p_np)
	{
		for (int i = 0; i < max_riders; i++) {
			if (m_riders[i] != null && m_riders[i].networkPlayer == p_np) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Another player's avatar (p_net_id) rides in the seat: in a titan it is hidden, in a car or a truck it sits.
	/// The local player's own avatar already shows its riding.
	/// </summary>
	public void get_in_and_set_rider(int p_seat_index, NetworkInstanceId p_net_id, int p_np)
	{
		set_rider(p_seat_index, p_np);
		m_riders[p_seat_index].netId = p_net_id;
		GameObject rider_obj = FlexiNetworkManager.get_player_obj_in_multi(p_net_id);
		if (rider_obj == null) {
			return;
		}
		OtherPlayerController rider = rider_obj.GetComponent<OtherPlayerController>();
		if (rider == null || rider.is_local_mesh) {
			return;
		}
		if (titan_type == TYPE_TITAN) {
			rider.invisible_mesh();
		} else {
			rider.pilot_on();
		}
	}

	// A player who left the game leaves its seat (on the server).
	public void force_get_off_titan(int p_np)
	{
		remove_rider_by_np(p_np);
	}

	// The server tells a client who sits in this vehicle (FlexiMineController.ExecSyncRiders).
	public void sync_riders(NetworkConnection p_conn)
	{
		for (int i = 0; i < max_riders; i++) {
			if (m_riders[i] != null) {
				FlexiMineController.SP.SendRiderInfo(p_conn, netId, i, m_riders[i].netId, m_riders[i].networkPlayer);
			}
		}
	}
	#endregion

	#region damage
	/// <summary>
	/// Damage to a rider goes to its vehicle. At 0 hp the vehicle explodes and its local rider is thrown out
	/// (vp_FPSPlayer.RidingVehicleDestroyed).
	/// </summary>
	public void Damage(float p_damage)
	{
		if (hp <= 0f) {
			return;
		}
		hp = Mathf.Max(hp - p_damage, 0f);
		bool is_local_rider = vp_FPSPlayer.SP != null && vp_FPSPlayer.SP.is_riding_titan && vp_FPSPlayer.SP.titan_comp == this;
		if (is_local_rider) {
			vp_FPSPlayer.SP.RefreshTitanHealthGauge();
			vp_FPSPlayer.SP.RidingVehicleDamageEffect();
		}
		if (hp > 0f) {
			return;
		}
		if (is_local_rider) {
			vp_FPSPlayer.SP.RidingVehicleDestroyed();
		}
		FlexiExplosion.play_exp_effect(transform.position);
		Network.Destroy(gameObject);
	}
	#endregion

	#region messages from the player and its scanner
	// The pilot of a titan is inside it and carries it: the titan's colliders are off and its body does not fall
	// while it is ridden.
	public void collider_off()
	{
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			c.enabled = false;
		}
		set_kinematic(true);
	}

	public void collider_on()
	{
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			c.enabled = true;
		}
		set_kinematic(false);
	}

	private void set_kinematic(bool p_on)
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null) {
			body.isKinematic = p_on;
			body.velocity = Vector3.zero;
		}
	}

	// The titan's driver mesh becomes the local player's own mesh while it pilots the titan.
	public void self_mesh_on()
	{
		OtherPlayerController driver_mesh = GetComponent<OtherPlayerController>();
		if (driver_mesh != null) {
			driver_mesh.is_local_mesh = true;
		}
	}

	public void self_mesh_off()
	{
		OtherPlayerController driver_mesh = GetComponent<OtherPlayerController>();
		if (driver_mesh != null) {
			driver_mesh.is_local_mesh = false;
		}
	}

	// shown while the player's scanner touches the vehicle
	public void selected_highlight_on()
	{
		highlight_obj.SetActive(true);
	}

	public void selected_highlight_off()
	{
		highlight_obj.SetActive(false);
	}

	// the local player took or left the pilot's seat of a car or a truck
	public void enable_user_input()
	{
		is_user_input = true;
	}

	public void disable_user_input()
	{
		is_user_input = false;
		speed = 0f;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null && !body.isKinematic) {
			body.velocity = new Vector3(0f, body.velocity.y, 0f);
		}
	}
	#endregion
}
