/*
 * Switches the player between a first-person camera and this third-person camera, and places the
 * third-person camera each frame. Awake stores the instance in SP. Start and the mode methods call
 * tps_on or tps_off, which enable one camera and disable the other, swap crosshair and upper-body
 * visibility, tell the map camera object which mode is active, and hand the active camera to
 * TargetService. Update reads keys to set free look. LateUpdate then moves the parent pivot,
 * rotates it, and pulls the camera back along the pivot's forward axis, shortening that distance
 * when geometry blocks it.
 */
using UnityEngine;

public class FlexiTpsCamera : MonoBehaviour
{
	private int mouseXSpeedMod = 5;

	private int mouseYSpeedMod = 5;

	public float MaxViewDistance = 15f;

	public float MinViewDistance = 1f;

	public int ZoomRate = 20;

	private int lerpRate = 5;

	public static FlexiTpsCamera SP;

	private float distance = 3f;

	public Camera m_camera;

	/// <summary>
	/// Holds FPS, TPS or ADV_TPS; the zoom, scope and death helpers save and restore it around
	/// tps_on/tps_off, so a temporary switch keeps the remembered mode.
	/// </summary>
	public int m_current_camera_setting;

	public static int FPS = 1;

	public static int TPS = 2;

	public static int ADV_TPS = 3;

	public bool is_free_look;

	/// <summary>
	/// x is yaw and y is pitch in degrees, applied as Quaternion.Euler(y, x, 0) to the pivot.
	/// </summary>
	private float x;

	private float y;

	/// <summary>
	/// desireDistance is the wanted pull-back, correctedDistance is that value after a collision,
	/// and currentDistance is the smoothed value LateUpdate actually uses.
	/// </summary>
	private float desireDistance;

	private float correctedDistance;

	private float currentDistance;

	private Vector3 on_foot_position = new Vector3(0f, -0.5f, -2f);

	private Vector3 on_vehicle_position = new Vector3(0f, 2f, -14f);

	private float last_mouse_input_time;

	private float targetRotantionAngle;

	public GameObject dynamic_cross;

	public GameObject cross_hair;

	public GameObject map_camera_obj;

	private Transform focus_tran;

	private Vector3 cameraTargetPosition;

	private Vector3 position;

	private RaycastHit collisionHit;

	private RaycastHit ParentCollisionHit;

	private Vector3 ParentTargetPosition;

	private void Awake()
	{
		SP = this;
		m_camera = base.gameObject.GetComponent<Camera>();
		m_current_camera_setting = FPS;
		is_free_look = false;
	}

	private void Start()
	{
		m_camera.fov = FmStatSharp.basic_fov;
		switch (FlexiGameMode.current_rule_game_mode)
		{
		case 4:
			desireDistance = 3.5f;
			tps_on();
			break;
		default:
			desireDistance = 2.5f;
			tps_off();
			break;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.T))
		{
			toggle_camera_mode();
		}
		// ADV_TPS turns free look on every frame; releasing LeftAlt resets the angles unless
		// riding titan type 2, where free look stays on.
		if (Input.GetKeyDown(KeyCode.LeftAlt) || m_current_camera_setting == ADV_TPS)
		{
			is_free_look = true;
		}
		else if (Input.GetKeyUp(KeyCode.LeftAlt) && vp_FPSPlayer.SP.riding_titan_type != 2)
		{
			is_free_look = false;
			x = 0f;
			y = 0f;
			base.transform.parent.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Pitch is clamped to [-15, 35]: for example y = 30 and p_y = -10 gives 40, which becomes 35.
	/// </summary>
	public void update_free_look(float p_x, float p_y)
	{
		x += p_x;
		y -= p_y;
		y = ClampAngle(y, -15f, 35f);
	}

	private void LateUpdate()
	{
		if (focus_tran != null)
		{
			manage_focus();
			return;
		}
		// In FPS mode this camera is disabled, so it is not placed.
		if (m_current_camera_setting == FPS)
		{
			return;
		}
		update_camera_parent_pos();
		if (is_free_look)
		{
			// Resets NaN angles so one bad input cannot leave the rotation NaN.
			if (float.IsNaN(y) || float.IsNaN(x))
			{
				x = 0f;
				y = 0f;
			}
			if (vp_FPSPlayer.SP.is_riding_vehicle())
			{
				if (Input.GetAxisRaw("Mouse X") != 0f || Input.GetAxisRaw("Mouse Y") != 0f)
				{
					last_mouse_input_time = Time.time;
				}
				// After 0.7 s without mouse movement, while steering, yaw eases toward the
				// grandparent's yaw by lerpRate × deltaTime per frame, so the view swings back
				// behind the vehicle.
				if (Time.time - last_mouse_input_time >= 0.7f && (Input.GetAxis("Vertical") != 0f || Input.GetAxis("Horizontal") != 0f))
				{
					targetRotantionAngle = base.transform.parent.parent.eulerAngles.y;
					x = Mathf.LerpAngle(x, targetRotantionAngle, (float)lerpRate * Time.deltaTime);
				}
			}
			base.transform.parent.rotation = Quaternion.Euler(y, x, 0f);
		}
		else if (vp_FPSPlayer.SP.is_riding_vehicle())
		{
			// Without free look on a vehicle, yaw is an offset on the player's yaw, and the return
			// skips the collision pull-back below.
			base.transform.parent.rotation = Quaternion.Euler(y, x + ((Component)vp_FPSPlayer.SP).transform.rotation.eulerAngles.y, 0f);
			return;
		}
		else
		{
			x = 0f;
			y = 0f;
			base.transform.parent.localRotation = Quaternion.Euler(y, x, 0f);
		}
		correctedDistance = desireDistance;
		position = base.transform.parent.position - base.transform.parent.forward * desireDistance;
		cameraTargetPosition = base.transform.parent.position;
		bool flag = false;
		// If the line from pivot to camera hits geometry, the camera stops 0.1 m short: with
		// desireDistance 2.5 and a hit at 1.2 m, correctedDistance is 1.1.
		if (Physics.Linecast(cameraTargetPosition, position, out collisionHit, -537398529))
		{
			position = collisionHit.point;
			correctedDistance = Vector3.Distance(cameraTargetPosition, position) - 0.1f;
			flag = true;
		}
		// Moving outward, or with no hit, the distance is smoothed by deltaTime × ZoomRate (0.016
		// × 20 = 0.32 of the gap per frame); moving inward it snaps, so the camera never lerps
		// through a wall.
		if (!flag || correctedDistance > currentDistance)
		{
			currentDistance = Mathf.Lerp(currentDistance, correctedDistance, Time.deltaTime * (float)ZoomRate);
		}
		else
		{
			currentDistance = correctedDistance;
		}
		position = base.transform.parent.position - base.transform.parent.forward * currentDistance;
		base.transform.position = position;
	}

	public void update_camera_parent_pos()
	{
		// The pivot sits 0.5 m above the FPS camera, or 0.1 m below any ceiling hit between them.
		ParentTargetPosition = ((Component)vp_FPSCamera.SP).transform.position + new Vector3(0f, 0.5f, 0f);
		if (Physics.Linecast(((Component)vp_FPSCamera.SP).transform.position, ParentTargetPosition, out ParentCollisionHit, -537398529))
		{
			ParentTargetPosition = ParentCollisionHit.point - new Vector3(0f, 0.1f, 0f);
		}
		base.transform.parent.position = ParentTargetPosition;
	}

	public void toggle_camera_mode()
	{
		// An enabled camera means third person; in mode 4 the toggle does nothing, so that mode
		// stays in third person.
		if (m_camera.enabled)
		{
			switch (FlexiGameMode.current_rule_game_mode)
			{
			default:
				tps_off();
				break;
			case 4:
				break;
			}
		}
		else
		{
			tps_on();
		}
	}

	/// <summary>
	/// Reapplies whichever mode m_current_camera_setting holds.
	/// </summary>
	public void refresh_camera_mode()
	{
		if (m_current_camera_setting == FPS)
		{
			tps_off();
		}
		else
		{
			tps_on();
		}
	}

	private void tps_on()
	{
		tps_on(p_is_reset: true);
	}

	/// <summary>
	/// p_is_reset decides whether titan type 2 free look takes its angles from the player's
	/// rotation; back_from_death passes false to keep the current angles.
	/// </summary>
	private void tps_on(bool p_is_reset)
	{
		switch (FlexiGameMode.current_rule_game_mode)
		{
		case 4:
			m_current_camera_setting = ADV_TPS;
			base.transform.parent.localPosition = Vector3.zero;
			base.transform.localPosition = new Vector3(0f, 0f, -4f);
			if (dynamic_cross != null)
			{
				dynamic_cross.SetActive(value: false);
			}
			if (cross_hair != null)
			{
				cross_hair.SetActive(value: false);
			}
			break;
		default:
			if (vp_FPSPlayer.SP.is_riding_vehicle())
			{
				m_current_camera_setting = TPS;
				if (dynamic_cross != null)
				{
					dynamic_cross.SetActive(value: false);
				}
				if (cross_hair != null)
				{
					cross_hair.SetActive(value: false);
				}
				if (vp_FPSPlayer.SP.riding_titan_type == 2)
				{
					if (p_is_reset)
					{
						x = ((Component)vp_FPSPlayer.SP).gameObject.transform.eulerAngles.y;
						y = ((Component)vp_FPSPlayer.SP).gameObject.transform.eulerAngles.x;
					}
					is_free_look = true;
				}
				else
				{
					x = 0f;
					y = 0f;
					base.transform.parent.localRotation = Quaternion.identity;
					is_free_look = false;
				}
			}
			else
			{
				m_current_camera_setting = TPS;
				is_free_look = false;
			}
			break;
		}
		m_camera.enabled = true;
		vp_FPSCamera.SP.m_camera.enabled = false;
		vp_FPSPlayer.SP.m_hand_camera.enabled = false;
		vp_FPSPlayer.SP.control_mesh_comp.show_upper_body();
		if ((bool)map_camera_obj)
		{
			map_camera_obj.SendMessage("goto_secondary");
		}
		TargetService.Instance.main_camera = m_camera;
	}

	private void tps_off(bool is_force = false)
	{
		// While the player is dead this does nothing unless is_force is set.
		if (vp_FPSPlayer.SP.Controller.is_dead && !is_force)
		{
			return;
		}
		m_current_camera_setting = FPS;
		is_free_look = false;
		if (dynamic_cross != null)
		{
			dynamic_cross.SetActive(value: true);
		}
		if (cross_hair != null)
		{
			cross_hair.SetActive(value: true);
		}
		m_camera.enabled = false;
		vp_FPSCamera.SP.m_camera.enabled = true;
		// The hand camera runs only on foot and when not dedicated; riding titan type 2 hides the
		// crosshairs that were just shown.
		if (!vp_FPSPlayer.SP.is_riding_vehicle() && !FmStatSharp.is_dedicated)
		{
			vp_FPSPlayer.SP.m_hand_camera.enabled = true;
		}
		else if (vp_FPSPlayer.SP.riding_titan_type == 2)
		{
			if (dynamic_cross != null)
			{
				dynamic_cross.SetActive(value: false);
			}
			if (cross_hair != null)
			{
				cross_hair.SetActive(value: false);
			}
		}
		vp_FPSPlayer.SP.control_mesh_comp.hide_upper_body();
		if ((bool)map_camera_obj)
		{
			map_camera_obj.SendMessage("goto_primary");
		}
		TargetService.Instance.main_camera = vp_FPSCamera.SP.m_camera;
	}

	public void fps_by_zoom()
	{
		// Keeps the remembered mode so back_from_death or refresh_camera_mode can restore third
		// person later.
		int current_camera_setting = m_current_camera_setting;
		tps_off();
		m_current_camera_setting = current_camera_setting;
	}

	public void tps_by_death()
	{
		int current_camera_setting = m_current_camera_setting;
		tps_on();
		m_current_camera_setting = current_camera_setting;
	}

	public void back_from_death(bool is_force = false)
	{
		if (m_current_camera_setting == FPS)
		{
			tps_off(is_force);
		}
		else
		{
			tps_on(p_is_reset: false);
		}
	}

	public void fps_by_scope()
	{
		int current_camera_setting = m_current_camera_setting;
		tps_off();
		// Unlike fps_by_zoom, the hand camera is also hidden while scoped.
		vp_FPSPlayer.SP.m_hand_camera.enabled = false;
		m_current_camera_setting = current_camera_setting;
	}

	public void back_from_scope_zoom()
	{
		if (m_current_camera_setting == FPS && !FmStatSharp.is_dedicated)
		{
			vp_FPSPlayer.SP.m_hand_camera.enabled = true;
		}
		else
		{
			vp_FPSPlayer.SP.m_hand_camera.enabled = false;
		}
	}

	public void set_on_foot_camera_pos()
	{
		base.transform.localPosition = on_foot_position;
		switch (FlexiGameMode.current_rule_game_mode)
		{
		default:
			desireDistance = 2.5f;
			if (dynamic_cross != null)
			{
				dynamic_cross.SetActive(value: true);
			}
			if (cross_hair != null)
			{
				cross_hair.SetActive(value: true);
			}
			break;
		case 4:
			desireDistance = 3.5f;
			break;
		}
	}

	/// <summary>
	/// Resets pivot rotation and takes the pull-back distance from the caller.
	/// </summary>
	public void set_vehicle_camera_pos(float p_dis)
	{
		base.transform.localPosition = on_vehicle_position;
		base.transform.parent.localRotation = Quaternion.identity;
		desireDistance = p_dis;
	}

	public void refresh_hand_camera()
	{
		if (m_current_camera_setting == FPS && !FmStatSharp.is_dedicated)
		{
			vp_FPSPlayer.SP.m_hand_camera.enabled = true;
		}
		else
		{
			vp_FPSPlayer.SP.m_hand_camera.enabled = false;
		}
	}

	/// <summary>
	/// Wraps once by 360 and then clamps: -370 becomes -10, which is within [-15, 35].
	/// </summary>
	private static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

	/// <summary>
	/// Only rotates toward the target; position stays where the last non-focus frame left it.
	/// </summary>
	private void manage_focus()
	{
		base.transform.LookAt(focus_tran.position);
	}

	public void start_focus(Transform p_tran)
	{
		focus_tran = p_tran;
	}

	public void end_focus()
	{
		focus_tran = null;
	}
}
