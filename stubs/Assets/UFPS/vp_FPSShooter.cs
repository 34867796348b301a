// Stand-in of the UFPS package: vp_FPSShooter (plain stand-in written from the callers, not the package).
// The gun of one camera weapon (next to its vp_FPSWeapon), fired by the local player (vp_FPSPlayer.SP):
// - ammo: m_AmmoCount rounds in the magazine of AmmoMaxCount, stock_ammo_count in stock. A weapon of the store
//   (weapon_id is its block id, ShopItem.icon_id) starts with a full magazine of its upgraded size and that many
//   rounds times its magazines in stock; its damage is the upgraded damage times the level's weapon boost.
// - Fire(): once NextAllowedFireTime has come and the magazine has a round (a knife or axe spends none), shoots from
//   the camera along its view turned by up to ProjectileSpread degrees. A hit on the block world damages that block
//   through MyWorld.chunk_damage (the block weapon and the sentry gun shoot damage -1, which places the held block or
//   sentry there); a hit on a block vehicle (a block object, ChunkMaker on layer 23) reaches its
//   block_vehicle_damage, as an explosion's exp_damage does; a hit on anything else (zombies, players, objects) is
//   sent "Damage". Both take a BulletMes of this weapon, player and team. Rocket and grenade weapons launch their
//   projectile through FlexiObjectSpawn instead.
//   In a network game the shot line is sent out.
// - Reload(amount): after AmmoReloadTime moves rounds from stock until the magazine holds amount, then tells the
//   player the reload is done.
// It also shows its ammo on the HUD's FlexiAmmoView while it is the weapon in hand.
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class vp_FPSShooter : vp_Component
{
	// the weapons FlexiObjectSpawn has a projectile for
	private static readonly int[] ROCKET_WEAPON_IDS = { 105, 106, 109, 113, 114, 116, 117, 151, 156 };
	// the block weapon (no store item) and the sentry gun: their shots place what the held slot holds
	private static readonly int[] PLACING_WEAPON_IDS = { 0, 110 };
	// knife and axe: they reach 2 units (their store range) and spend no round
	private static readonly int[] MELEE_WEAPON_IDS = { 103, 118 };
	private const float MELEE_RANGE = 2f;
	// layers a shot passes through: the player and the vehicle it rides (8), own and others' projectiles (14, 29),
	// dead players (18)
	private const int SHOT_MASK = Physics.DefaultRaycastLayers & ~((1 << 8) | (1 << 14) | (1 << 18) | (1 << 29));

	// the weapon's block id (ShopItem.icon_id); 0 for the block weapon
	public int weapon_id;
	// a scoped weapon (its store item zooms by 2)
	public bool is_sniper;

	// seconds between shots, reach of a shot
	public float ProjectileFiringRate = 0.3f;
	public float ProjectileRange = 100f;
	// degrees a shot may turn away from the view (the player sets it every frame)
	public float ProjectileSpread = 0f;
	// made at the camera along each shot, if set
	public GameObject ProjectilePrefab;

	public int AmmoMaxCount = 1;
	public ObscuredInt m_AmmoCount = 0;
	public ObscuredInt stock_ammo_count = 0;
	public float AmmoReloadTime = 1.5f;

	// spread, in degrees, that the player works out: per unit of move throttle, the divisor when zoomed, the least
	// spread, its fall per second and its rise per shot
	public float move_inc_acc = 10f;
	public float zoom_dec_acc = 2f;
	public float normal_acc = 0.5f;
	public float time_dec_acc = 3f;
	public float shoot_inc_acc = 0.5f;

	// the weapon model's skin, which shows and hides the dot of a fitted scope
	public FlexiWeaponSkin hand_anim_comp;

	public float m_NextAllowedFireTime;
	protected float m_NextAllowedReloadTime;

	private string m_ItemName;
	private int m_StartStock;
	private bool m_AmmoSet;
	private vp_Timer m_ReloadTimer;

	public int AmmoCount
	{
		get { return m_AmmoCount; }
	}

	public float NextAllowedFireTime
	{
		get { return m_NextAllowedFireTime; }
		set { m_NextAllowedFireTime = value; }
	}

	public float NextAllowedReloadTime
	{
		get { return m_NextAllowedReloadTime; }
	}

	/// <summary>
	/// Whether the weapon is in one of the local player's weapon slots.
	/// </summary>
	public bool is_own
	{
		get
		{
			if (UserPlayer.local_player == null || weapon_id == 0)
				return false;
			foreach (ObscuredShort slot in UserPlayer.local_player.weapon_slots)
			{
				if ((short)slot == weapon_id)
					return true;
			}
			return false;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		init_ammo();
		if (hand_anim_comp == null)
			hand_anim_comp = GetComponentInChildren<FlexiWeaponSkin>(true);
	}

	/// <summary>
	/// Takes the store item's magazine and stock once, before anything reads or sets the ammo (the camera calls it
	/// for all its weapons, inactive ones too).
	/// </summary>
	internal void init_ammo()
	{
		if (m_AmmoSet)
			return;
		m_AmmoSet = true;
		ShopItem item = ShopItem.get_shop_item(weapon_id);
		if (item != null)
		{
			m_ItemName = item.name;
			AmmoMaxCount = ShopItem.GetWeaponMagSize(item.name);
			m_StartStock = AmmoMaxCount * ShopItem.GetWeaponMags(item.name);
			is_sniper = item.can_zoom == 2;
		}
		else
		{
			m_StartStock = stock_ammo_count;
		}
		if (System.Array.IndexOf(MELEE_WEAPON_IDS, weapon_id) >= 0)
			ProjectileRange = MELEE_RANGE;
		reset_ammo();
	}

	/// <summary>
	/// A full magazine and the starting stock.
	/// </summary>
	internal void reset_ammo()
	{
		m_AmmoCount = AmmoMaxCount;
		stock_ammo_count = m_StartStock;
	}

	protected override void Update()
	{
		base.Update();
		FlexiAmmoView view = FlexiAmmoView.SP;
		if (view == null)
			return;
		if (view.ammo_label != null)
			view.ammo_label.text = ((int)m_AmmoCount).ToString();
		if (view.max_ammo_label != null)
			view.max_ammo_label.text = AmmoMaxCount.ToString();
		if (view.stock_ammo_label != null)
			view.stock_ammo_label.text = ((int)stock_ammo_count).ToString();
	}

	public void Fire()
	{
		if (Time.time < m_NextAllowedFireTime)
			return;
		if (vp_FPSPlayer.SP != null && !vp_FPSPlayer.SP.is_fire_allowed())
			return;
		bool melee = System.Array.IndexOf(MELEE_WEAPON_IDS, weapon_id) >= 0;
		if (!melee)
		{
			if ((int)m_AmmoCount <= 0)
				return;
			m_AmmoCount = (int)m_AmmoCount - 1;
		}
		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;

		vp_FPSCamera cam = GetComponentInParent<vp_FPSCamera>();
		Transform view = cam != null ? cam.transform : transform;
		Vector3 origin = view.position;
		float damage = get_damage();
		int owner = FlexiNetworkManager.get_default_owner();
		int team = vp_FPSPlayer.SP != null ? vp_FPSPlayer.SP.get_team_id() : -1;

		if (System.Array.IndexOf(ROCKET_WEAPON_IDS, weapon_id) >= 0)
		{
			// launched 1 unit ahead of the eye, clear of the player; FlexiObjectSpawn applies the spread
			FlexiObjectSpawn.SP.send_rpc_rocket(origin + view.forward, view.rotation, damage, weapon_id, owner, ProjectileSpread, team);
		}
		else
		{
			Quaternion shot = view.rotation * Quaternion.Euler(Random.Range(-ProjectileSpread, ProjectileSpread), Random.Range(-ProjectileSpread, ProjectileSpread), 0f);
			Vector3 dir = shot * Vector3.forward;
			if (ProjectilePrefab != null)
				Object.Instantiate(ProjectilePrefab, origin, shot);

			Vector3 end = origin + dir * ProjectileRange;
			RaycastHit hit;
			if (find_hit(origin, dir, out hit))
			{
				end = hit.point;
				if (hit.collider.GetComponent<ChunkMaker>() != null && hit.collider.GetComponent<FlexiNetworkBlockObj>() == null)
				{
					MyWorld.chunk_damage(damage, face_point(hit), false);
				}
				else if (damage > 0f)
				{
					BulletMes mes = BulletMes.create_mes(owner, weapon_id, damage, hit.point, team, origin);
					if (hit.collider.gameObject.layer == 23 && hit.collider.GetComponent<ChunkMaker>() != null)
						hit.collider.GetComponent<ChunkMaker>().block_vehicle_damage(mes);
					else
						hit.collider.SendMessage("Damage", mes, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (!FlexiNetworkManager.is_local_game())
				FlexiObjectSpawn.SP.draw_bullet_line(new Vector3[] { origin, end });
		}

		if (vp_FPSPlayer.SP != null)
			vp_FPSPlayer.SP.increase_accuracy();
	}

	/// <summary>
	/// Starts a reload unless one is under way: after AmmoReloadTime, rounds move from stock until the magazine holds
	/// amount. When there is nothing to reload the player is told at once that the reload is done.
	/// </summary>
	public void Reload(int amount)
	{
		if (m_ReloadTimer != null)
			return;
		if ((int)m_AmmoCount >= amount || (int)stock_ammo_count <= 0)
		{
			if (vp_FPSPlayer.SP != null)
				vp_FPSPlayer.SP.reload_anim_done();
			return;
		}
		m_NextAllowedReloadTime = Time.time + AmmoReloadTime;
		m_ReloadTimer = vp_Timer.In(AmmoReloadTime, delegate ()
		{
			m_ReloadTimer = null;
			int moved = Mathf.Min(amount - (int)m_AmmoCount, (int)stock_ammo_count);
			if (moved > 0)
			{
				m_AmmoCount = (int)m_AmmoCount + moved;
				stock_ammo_count = (int)stock_ammo_count - moved;
			}
			if (vp_FPSPlayer.SP != null)
				vp_FPSPlayer.SP.reload_anim_done();
		}, 1, 0f);
	}

	/// <summary>
	/// A block slot's count as the block weapon's ammo.
	/// </summary>
	public void set_weapon_ammos(short p_count)
	{
		AmmoMaxCount = p_count;
		m_AmmoCount = p_count;
	}

	/// <summary>
	/// An ammo pick-up: one magazine more in stock.
	/// </summary>
	public void get_weapon_magazine()
	{
		stock_ammo_count = (int)stock_ammo_count + AmmoMaxCount;
	}

	private float get_damage()
	{
		if (System.Array.IndexOf(PLACING_WEAPON_IDS, weapon_id) >= 0)
			return -1f;
		if (m_ItemName != null)
			return ShopItem.GetWeaponDamage(m_ItemName) * FlexiLevelManager.level_boost_weapon;
		return 0f;
	}

	/// <summary>
	/// The nearest solid collider on the shot's line that is not part of the player (or the titan it rides).
	/// </summary>
	private bool find_hit(Vector3 origin, Vector3 dir, out RaycastHit best)
	{
		best = new RaycastHit();
		bool found = false;
		Transform own = vp_FPSPlayer.SP != null ? vp_FPSPlayer.SP.transform : transform.root;
		foreach (RaycastHit h in Physics.RaycastAll(origin, dir, ProjectileRange, SHOT_MASK, QueryTriggerInteraction.Ignore))
		{
			if (h.collider.transform.IsChildOf(own))
				continue;
			if (!found || h.distance < best.distance)
			{
				best = h;
				found = true;
			}
		}
		return found;
	}

	/// <summary>
	/// MyWorld finds the block from a point exactly on a block face (a whole coordinate across the face), so the
	/// hit point is put back on the face it hit.
	/// </summary>
	private static Vector3 face_point(RaycastHit hit)
	{
		Vector3 p = hit.point;
		Vector3 n = hit.normal;
		if (Mathf.Abs(n.x) > 0.9f && Mathf.Abs(p.x - Mathf.Round(p.x)) < 0.01f)
			p.x = Mathf.Round(p.x);
		else if (Mathf.Abs(n.y) > 0.9f && Mathf.Abs(p.y - Mathf.Round(p.y)) < 0.01f)
			p.y = Mathf.Round(p.y);
		else if (Mathf.Abs(n.z) > 0.9f && Mathf.Abs(p.z - Mathf.Round(p.z)) < 0.01f)
			p.z = Mathf.Round(p.z);
		return p;
	}
}
