/*
 * Animates the first-person weapon hand in each LateUpdate in a fixed order: zoom easing, then
 * dash pose easing, then a sine bob, then a roll from strafing. Zoom and dash each ease by a
 * factor that rises from 0 when they start to 1 after their damping time. Both write the eased
 * position into center_pos, the base that the bob offsets from. The roll reads the player
 * controller's move flags and then resets them each frame. The parent camera's field of view
 * follows target_fov.
 */
using UnityEngine;

public class FlexiWeaponHandMove : MonoBehaviour
{
	public static FlexiWeaponHandMove SP;

	private Vector3 center_pos;

	private Vector3 home_pos;

	private float start_center_y;

	public float move_width = 0.1f;

	public float cycle_speed = 2f;

	private float start_move_width;

	public float zoom_damping = 0.2f;

	public Vector3 target_zoom_pos = Vector3.zero;

	private Camera parent_camera;

	private FlexiAimPos _sim_comp;

	public float target_fov = 60f;

	public float move_rot_back_force = 3f;

	public float move_rot_amount;

	public float move_rot_force = 3f;

	private float max_rot = 14f;

	public float max_move_amount = 0.3f;

	private float zoom;

	private float m_FinalZoomTime;

	private int dash_stat;

	private float m_FinalDashTime;

	private Vector3 ofset_dash_pos = new Vector3(0.37f, -0.014f, -0.344f);

	private Quaternion ofset_dash_rot = Quaternion.Euler(2.902455f, 321.4071f, 359.6782f);

	private Quaternion current_dash_rot = Quaternion.identity;

	private float dash_damping = 0.2f;

	private float dash;

	public Vector3 target_dash_pos = Vector3.zero;

	public Quaternion target_dash_rot = Quaternion.identity;

	private void Awake() {
		SP = this;
		home_pos = base.transform.position;
		FlexiOptionsUI.load_hand_fov_data();
	}

	private void Start() {
		parent_camera = base.transform.parent.gameObject.GetComponent<Camera>();
		center_pos = base.transform.localPosition;
		start_center_y = center_pos.y;
		start_move_width = move_width;
		target_fov = FmStatSharp.hand_fov;
		parent_camera.fov = target_fov;
	}

	private void LateUpdate() {
		update_zoom();
		update_dash_move();
		update_body_bob();
		update_body_rot();
	}

	public void hide_mesh() {
		// Moves the bob base 100 units up to take the hand out of view. show_mesh restores the
		// height captured in Start.
		center_pos.y += 100f;
	}

	public void show_mesh() {
		center_pos.y = start_center_y;
	}

	public void stop_walk() {
		move_width = 0f;
	}

	public void start_walk() {
		move_width = start_move_width;
		change_move_width();
	}

	/// <summary>
	/// A zero position means no zoom: the aim-point lookup is dropped and the hand eases back to
	/// the origin. Otherwise, if the hand has a FlexiAimPos child, update_zoom aligns the hand to
	/// that child instead of moving it to p_pos.
	/// </summary>
	public void set_target_zoom(Vector3 p_pos) {
		_sim_comp = GetComponentInChildren<FlexiAimPos>();
		if (p_pos == Vector3.zero) {
			_sim_comp = null;
		}
		target_zoom_pos = p_pos;
		m_FinalZoomTime = Time.time + zoom_damping;
		change_move_width();
	}

	/// <summary>
	/// While zoomed, the bob shrinks and the view narrows. For example, a hand_fov of 60 gives a
	/// target of 40.
	/// </summary>
	public void change_move_width() {
		if (target_zoom_pos != Vector3.zero) {
			move_width = 0.0065f;
			target_fov = FmStatSharp.hand_fov / 1.5f;
		} else {
			move_width = 0.025f;
			target_fov = FmStatSharp.hand_fov;
		}
	}

	public void update_body_bob() {
		// x follows the sine and y follows its absolute value, so the hand traces a U that rises
		// at both ends. With move_width 0.025, the peak offset is 0.025 on each axis.
		base.transform.localPosition = center_pos + new Vector3(move_width * Mathf.Sin(cycle_speed * Time.realtimeSinceStartup),
			Mathf.Abs(move_width * Mathf.Sin(cycle_speed * Time.realtimeSinceStartup)), 0f);
	}

	private void update_body_rot() {
		if (vp_FPSPlayer.SP.is_zoom) {
			max_rot = 8f;
		} else {
			max_rot = 14f;
		}
		if (vp_FPSPlayer.SP.Controller.m_MoveLeft) {
			move_rot_amount += Time.deltaTime * move_rot_force;
		} else if (vp_FPSPlayer.SP.Controller.m_MoveRight) {
			move_rot_amount -= Time.deltaTime * move_rot_force;
		} else {
			back_to_center_rot();
		}
		// With max_move_amount 0.3, the range is -0.3 to 0.2. Unzoomed, that gives a roll between
		// -4.2 and 2.8 degrees.
		move_rot_amount = Mathf.Clamp(move_rot_amount, 0f - max_move_amount, max_move_amount - 0.1f);
		base.transform.localRotation = current_dash_rot * Quaternion.Euler(0f, 0f, max_rot * move_rot_amount);
		// Clearing the flags after reading them means a held direction must be reported again
		// every frame, or the hand starts rolling back.
		vp_FPSPlayer.SP.Controller.reset_move_input();
	}

	private void back_to_center_rot() {
		// Snaps to zero when the value is within one frame's step, so it does not swing back and
		// forth across zero.
		if (Mathf.Abs(move_rot_amount) < Time.deltaTime * move_rot_back_force) {
			move_rot_amount = 0f;
		} else if (move_rot_amount > 0f) {
			move_rot_amount -= Time.deltaTime * move_rot_back_force;
		} else if (move_rot_amount < 0f) {
			move_rot_amount += Time.deltaTime * move_rot_back_force;
		}
	}

	private void update_zoom() {
		// The lower bound keeps the division below from dividing by zero.
		zoom_damping = Mathf.Max(zoom_damping, 0.01f);
		// zoom is 0 at the set_target_zoom call and 1 after zoom_damping seconds. For example,
		// with damping 0.2 and 0.1 s elapsed it is 0.5. Lerp caps it at 1, so after that the hand
		// sits on the target.
		zoom = 1f - (m_FinalZoomTime - Time.time) / zoom_damping;
		if (_sim_comp != null) {
			// Shifts the hand by the gap between the camera (its parent) and the aim point, which
			// brings the aim point onto the camera's position.
			base.transform.position = Vector3.Lerp(base.transform.position,
				base.transform.position + (base.transform.parent.gameObject.transform.position - _sim_comp.gameObject.transform.position), zoom);
		} else {
			base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, target_zoom_pos, zoom);
		}
		parent_camera.fov = Mathf.Lerp(parent_camera.fov, target_fov, zoom);
		// Storing the eased position as the bob base keeps update_body_bob from pulling the hand
		// back to its old spot.
		center_pos = base.transform.localPosition;
	}

	public void start_dash_move() {
		dash_stat = 1;
		cycle_speed = 12f;
		// Block 118 keeps the hand in its rest pose during a dash.
		if (UserPlayer.current_set_block == 118) {
			target_dash_pos = Vector3.zero;
			target_dash_rot = Quaternion.identity;
		} else {
			target_dash_pos = ofset_dash_pos;
			target_dash_rot = ofset_dash_rot;
		}
		m_FinalDashTime = Time.time + dash_damping;
		vp_FPSPlayer.SP.Controller.set_global_speed(1.5f);
	}

	public void end_dash_move() {
		dash_stat = 0;
		cycle_speed = 8f;
		target_dash_pos = Vector3.zero;
		target_dash_rot = Quaternion.identity;
		m_FinalDashTime = Time.time + dash_damping;
		vp_FPSPlayer.SP.Controller.close_boost_speed();
	}

	private void update_dash_move() {
		// dash_stat is 1 while dashing, 0 while easing back, and -1 once settled, when nothing is
		// done.
		if (dash_stat == -1) {
			return;
		}
		// The dash only settles once the rotation has eased back to exactly identity.
		if (dash_stat == 0 && current_dash_rot == Quaternion.identity) {
			dash_stat = -1;
		} else {
			dash_damping = Mathf.Max(dash_damping, 0.01f);
			dash = 1f - (m_FinalDashTime - Time.time) / dash_damping;
			base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, target_dash_pos, dash);
			current_dash_rot = Quaternion.Lerp(base.transform.localRotation, target_dash_rot, dash);
			center_pos = base.transform.localPosition;
		}
	}

	public bool is_dash_end() {
		if (dash_stat == -1) {
			return true;
		}
		return false;
	}
}
