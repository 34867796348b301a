// Stand-in of the UFPS package: vp_FPSCamera (plain stand-in written from the callers, not the package).
// The player's first-person camera, a child of the player (vp_FPSPlayer) with a Camera:
// - look: the mouse turns the player (yaw) and tilts the camera (pitch, limited to straight up and down); SetAngle,
//   SetYaw and set_new_direction set the angles. While the player rides a car or truck the body follows the seat, so
//   the yaw is then relative to the seat and held within RotationYawLimit.
// - weapons: every vp_FPSWeapon below the camera, in hierarchy order, is weapon 1, 2, ...; SetWeapon shows one and
//   hides the rest (0: none) and gives CurrentWeapon, CurrentWeaponID and CurrentShooter.
// - zoom: Zoom() eases the Camera's fieldOfView to RenderingFieldOfView over RenderingZoomDamping seconds.
// - position: the camera sits at its position spring's state, eased toward RestState (standing, crouching, pilot:
//   CAMERA_POS_*), plus the shake of DoEarthQuake / DoBomb while it lasts.
using System.Collections.Generic;
using UnityEngine;

public class vp_FPSCamera : vp_Component
{
	public static vp_FPSCamera SP;

	// the camera's place on the player (whose origin is at its feet) when standing, crouching and sitting as a pilot
	public static readonly Vector3 CAMERA_POS_DEF = new Vector3(0f, 1.6f, 0f);
	public static readonly Vector3 CAMERA_POS_CROUCH = new Vector3(0f, 1.1f, 0f);
	public static readonly Vector3 CAMERA_POS_PILOT = new Vector3(0f, 1.0f, 0f);

	// degrees turned per unit of the "Mouse X" / "Mouse Y" axes at sensitivity 1
	private const float LOOK_SPEED = 5f;
	private const float PITCH_LIMIT = 89f;

	public Camera m_camera;

	// the weapon objects (weapon id = index + 1)
	public List<GameObject> m_Weapons = new List<GameObject>();

	// look sensitivity (the saved setting, halved while zoomed)
	public float game_sensi = 1f;

	public float RenderingFieldOfView = 60f;
	public float RenderingZoomDamping = 0.2f;

	public Vector3 PositionOffset = CAMERA_POS_DEF;
	public vp_Spring m_PositionSpring = new vp_Spring();

	// min and max yaw, relative to the seat, while riding a car or truck
	public Vector2 RotationYawLimit = new Vector2(-360f, 360f);

	// the player's height when last on the ground (kept here for the controller)
	public float last_grounded_height;

	// set when the look input of this frame is to be skipped (after a long frame: map scan, block change)
	public bool is_stay_mouse;

	private Transform m_Player;
	private float m_Yaw;
	private float m_Pitch;
	private bool m_RelativeYaw;

	private int m_CurrentWeaponID;
	private vp_FPSWeapon m_CurrentWeapon;
	private vp_FPSShooter m_CurrentShooter;

	private float m_ZoomStartFov;
	private float m_ZoomStartTime;
	private bool m_Zooming;

	private Vector3 m_QuakeMagnitude;
	private float m_QuakeTime;
	private float m_QuakeEndTime;

	// on while the player flies or edits the map
	private bool m_FallMode;

	public List<GameObject> Weapons
	{
		get { return m_Weapons; }
	}

	public vp_FPSWeapon CurrentWeapon
	{
		get { return m_CurrentWeapon; }
	}

	public int CurrentWeaponID
	{
		get { return m_CurrentWeaponID; }
	}

	public vp_FPSShooter CurrentShooter
	{
		get { return m_CurrentShooter; }
	}

	protected override void Awake()
	{
		base.Awake();
		SP = this;
		m_camera = GetComponent<Camera>();
		m_Player = transform.parent;

		m_Weapons.Clear();
		foreach (vp_FPSWeapon weapon in GetComponentsInChildren<vp_FPSWeapon>(true))
			m_Weapons.Add(weapon.gameObject);
		foreach (vp_FPSShooter shooter in GetComponentsInChildren<vp_FPSShooter>(true))
			shooter.init_ammo();

		game_sensi = DataController.data_sensi;
		RenderingFieldOfView = FmStatSharp.basic_fov;
		if (m_camera != null)
			m_camera.fieldOfView = RenderingFieldOfView;

		m_PositionSpring.RestState = PositionOffset;
		m_PositionSpring.State = PositionOffset;
		transform.localPosition = PositionOffset;
		if (m_Player != null)
			m_Yaw = m_Player.eulerAngles.y;
	}

	protected override void Update()
	{
		base.Update();

		if (is_stay_mouse)
		{
			is_stay_mouse = false;
		}
		else if (Screen.lockCursor && Time.timeScale != 0f && !FmStatSharp.is_player_no_move)
		{
			m_Yaw += Input.GetAxis("Mouse X") * game_sensi * LOOK_SPEED;
			m_Pitch -= Input.GetAxis("Mouse Y") * game_sensi * LOOK_SPEED;
		}
		apply_angles();

		if (m_Zooming && m_camera != null)
		{
			float t = RenderingZoomDamping > 0f ? (Time.time - m_ZoomStartTime) / RenderingZoomDamping : 1f;
			m_camera.fieldOfView = Mathf.Lerp(m_ZoomStartFov, RenderingFieldOfView, t);
			if (t >= 1f)
				m_Zooming = false;
		}

		m_PositionSpring.Update(m_Delta);
		Vector3 shake = Vector3.zero;
		if (Time.time < m_QuakeEndTime)
		{
			float k = (m_QuakeEndTime - Time.time) / m_QuakeTime;
			shake = new Vector3(Random.Range(-1f, 1f) * m_QuakeMagnitude.x, Random.Range(-1f, 1f) * m_QuakeMagnitude.y, 0f) * k;
		}
		transform.localPosition = m_PositionSpring.State + shake;
	}

	/// <summary>
	/// Turns the player's body to the yaw and the camera to the pitch; while riding a car or truck the body follows
	/// the seat and the camera itself takes the yaw, relative to the seat.
	/// </summary>
	private void apply_angles()
	{
		bool relative = vp_FPSPlayer.SP != null && vp_FPSPlayer.SP.is_riding_vehicle();
		if (relative != m_RelativeYaw && m_Player != null)
			m_Yaw += relative ? -m_Player.eulerAngles.y : m_Player.eulerAngles.y;
		m_RelativeYaw = relative;

		m_Pitch = Mathf.Clamp(m_Pitch, -PITCH_LIMIT, PITCH_LIMIT);
		if (m_RelativeYaw)
		{
			m_Yaw = Mathf.Clamp(Mathf.DeltaAngle(0f, m_Yaw), RotationYawLimit.x, RotationYawLimit.y);
			transform.localRotation = Quaternion.Euler(m_Pitch, m_Yaw, 0f);
		}
		else
		{
			m_Yaw = Mathf.Repeat(m_Yaw, 360f);
			if (m_Player != null)
				m_Player.rotation = Quaternion.Euler(0f, m_Yaw, 0f);
			transform.localRotation = Quaternion.Euler(m_Pitch, 0f, 0f);
		}
	}

	public void SetAngle(float yaw, float pitch)
	{
		m_Yaw = yaw;
		m_Pitch = Mathf.DeltaAngle(0f, pitch);
		m_RelativeYaw = false;
	}

	public void SetYaw(float yaw)
	{
		m_Yaw = yaw;
		m_RelativeYaw = false;
	}

	/// <summary>
	/// Sets the angles and turns the player and the camera to them at once (respawn).
	/// </summary>
	public void set_new_direction(float yaw, float pitch)
	{
		SetAngle(yaw, pitch);
		apply_angles();
	}

	/// <summary>
	/// Shows weapon `weapon` (from 1; 0 shows none) and hides the others.
	/// </summary>
	public void SetWeapon(int weapon)
	{
		if (weapon < 0 || weapon > m_Weapons.Count)
		{
			Debug.LogError("vp_FPSCamera: no weapon " + weapon);
			return;
		}
		for (int i = 0; i < m_Weapons.Count; i++)
			m_Weapons[i].SetActive(i == weapon - 1);

		m_CurrentWeaponID = weapon;
		if (weapon == 0)
		{
			m_CurrentWeapon = null;
			m_CurrentShooter = null;
		}
		else
		{
			m_CurrentWeapon = m_Weapons[weapon - 1].GetComponent<vp_FPSWeapon>();
			m_CurrentShooter = m_Weapons[weapon - 1].GetComponent<vp_FPSShooter>();
		}
	}

	/// <summary>
	/// Switches to the weapon (there is no lowering and raising to wait for), then calls back if a callback is given.
	/// </summary>
	public void SwitchWeapon(int weapon, vp_Timer.Callback callback)
	{
		SetWeapon(weapon);
		if (callback != null)
			callback();
	}

	/// <summary>
	/// Refills every weapon: a full magazine and the starting stock.
	/// </summary>
	public void reset_all_weapons()
	{
		foreach (GameObject weapon in m_Weapons)
		{
			vp_FPSShooter shooter = weapon.GetComponent<vp_FPSShooter>();
			if (shooter != null)
				shooter.reset_ammo();
		}
	}

	/// <summary>
	/// Starts easing the Camera's fieldOfView to RenderingFieldOfView.
	/// </summary>
	public void Zoom()
	{
		if (m_camera == null)
			return;
		m_ZoomStartFov = m_camera.fieldOfView;
		m_ZoomStartTime = Time.time;
		m_Zooming = true;
	}

	/// <summary>
	/// Shakes the camera sideways by up to x and up and down by up to y, times strength, fading out over time
	/// seconds. Kind 0 is the only kind.
	/// </summary>
	public void DoEarthQuake(float x, float y, float time, float strength, int kind)
	{
		if (time <= 0f)
			return;
		m_QuakeMagnitude = new Vector3(x, y, 0f) * strength;
		m_QuakeTime = time;
		m_QuakeEndTime = Time.time + time;
	}

	/// <summary>
	/// The shake of a nearby explosion: a hit's shake times rate (1 at the centre of the blast).
	/// </summary>
	public void DoBomb(float rate)
	{
		DoEarthQuake(0.05f, 0.2f, 0.5f, rate, 0);
	}

	/// <summary>
	/// On while the player flies or edits the map.
	/// </summary>
	public void set_fall(bool p_fall)
	{
		m_FallMode = p_fall;
	}
}
