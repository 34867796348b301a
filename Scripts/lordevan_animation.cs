/*
 * Two Animator test controllers turn key presses into Animator parameters and reset one-shot flags
 * once the matching state is playing. Each Update first reads state info from layer 0 (Base) and,
 * if it exists, layer 1 (OtherMoves), then handles keys, then clears flags by current state name.
 * Because state info is read first, a flag set in one frame is cleared on a later frame at the
 * earliest. The second controller adds toggle keys, direction codes and a per-frame rotation of
 * another object while rib_control_mode is 0. Both expect an Animator, and a Rigidbody for
 * jumping, on the same object.
 */
using UnityEngine;

[System.Serializable()]
public class lordevan_animation_test : MonoBehaviour {
	public Animator animator;
	/// <summary>
	/// These snapshots are refreshed at the start of each Update. otherMovesCurrentState keeps its
	/// previous value when the Animator has only one layer.
	/// </summary>
	public AnimatorStateInfo baseCurrentState;
	public AnimatorStateInfo baseNextState;
	public AnimatorStateInfo otherMovesCurrentState;
	public lordevan_animation_test() {}
	public virtual void Start() {
		// 构造一个 AnimatorStateInfo 变量来接收来自 Animator 组件的动画状态信息
		animator = (Animator)(GetComponent("Animator"));
		// 把动画第1层的权值设置为1，也就打开了第一层动画，这一层是动作动画，我们把他保留，用于动作控制，想控制什么动作，就在这一层动画制作动作。
		if (animator.layerCount > 1) {
			animator.SetLayerWeight(1, 1f);
		}
	}
	public virtual void Update() {
		// 把当前动画状态信息保存到 baseCurrentState， otherMovesCurrentState 变量中
		baseCurrentState = animator.GetCurrentAnimatorStateInfo(0);
		baseNextState = animator.GetNextAnimatorStateInfo(0);
		// 如果动画层级大于1，就保存当前动画状态信息
		if (animator.layerCount > 1) {
			otherMovesCurrentState = animator.GetCurrentAnimatorStateInfo(1);
		}
		// 如果按下 w 键，走
		if (Input.GetKeyDown(KeyCode.W)) {
			// Speed is written only on key-down, so 0.5 or 0 stays in effect until the other key
			// is pressed.
			animator.SetFloat("Speed", 0.5f);
		}
		// 如果按下 S 键，停下
		if (Input.GetKeyDown(KeyCode.S)) {
			animator.SetFloat("Speed", 0f);
		}
		// 如果按下 f 键，第一段攻击
		if (Input.GetKeyDown(KeyCode.F)) {
			// attack_type 0, 1 or 2 selects the attack and is_attack requests it. is_attack is
			// cleared below once an attack, jump_attack or roaring state is current.
			animator.SetInteger("attack_type", 0);
			animator.SetBool("is_attack", true);
		}
		// 如果按下 v 键，第二段攻击
		if (Input.GetKeyDown(KeyCode.V)) {
			animator.SetInteger("attack_type", 1);
			animator.SetBool("is_attack", true);
		}
		// 如果按下 b 键，第三段攻击
		if (Input.GetKeyDown(KeyCode.B)) {
			animator.SetInteger("attack_type", 2);
			animator.SetBool("is_attack", true);
		}
		// 如果按下 g 键，受击
		if (Input.GetKeyDown(KeyCode.G)) {
			animator.SetBool("is_hit", true);
		}
		// 如果当前动画为 Walk 或者 slow_walk就可以做跳跃操作
		if (baseCurrentState.IsName("Base.Walk") || baseCurrentState.IsName("Base.slow_walk")) {
			// 如果按下 空格 键，并且当前没有跳跃过
			if (Input.GetKeyDown(KeyCode.Space) && !animator.GetBool("Jump")) {
				// 设置 Jump 参数为 true，让动画从当前状态切换到 Jump 动画状态
				animator.SetBool("Jump", true);
				// 增加一个向上的力
				GetComponent<Rigidbody>().AddForce(Vector3.up * 280f);
			}
		}
		// 如果当前动画是 Jump
		else if (baseCurrentState.IsName("Base.Jump")) {
			// 游戏需求：点击跳后，向上起跳，到最高点然后走跳下落的动画2，这个时候让Jump为false，从当前Jump动画状态转化到走 动画1
			if (!animator.IsInTransition(0)) {
				animator.SetBool("Jump", false);
			}
		}
		if (otherMovesCurrentState.IsName("OtherMoves.hit")) {
			// is_hit is reset as soon as layer 1 reaches its hit state, so each G press gives one
			// hit reaction.
			animator.SetBool("is_hit", false);
		}
		if (otherMovesCurrentState.IsName("OtherMoves.attack") || baseCurrentState.IsName("Base.jump_attack") || baseCurrentState.IsName("Base.roaring")) {
			animator.SetBool("is_attack", false);
		}
	}
	public virtual void Main() {}
}
[System.Serializable()]
public class lordevan_animation_test_p : MonoBehaviour {
	public Animator animator;
	public AnimatorStateInfo baseCurrentState = new UnityEngine.AnimatorStateInfo();
	public AnimatorStateInfo baseNextState = new UnityEngine.AnimatorStateInfo();
	public AnimatorStateInfo otherMovesCurrentState = new UnityEngine.AnimatorStateInfo();
	public GameObject rib_obj;
	/// <summary>
	/// Subtracted from 180 to give the x angle applied to rib_obj.
	/// </summary>
	public float camera_axis;
	/// <summary>
	/// When 0, Update drives rib_obj's rotation; when 1, it leaves rib_obj alone. F, or P turning
	/// pilot on, sets 1. P turning pilot off, or reaching the melee state, sets 0.
	/// </summary>
	private int rib_control_mode;
	public lordevan_animation_test_p() {}
	public virtual void Start() {
		// 构造一个 AnimatorStateInfo 变量来接收来自 Animator 组件的动画状态信息
		animator = (Animator)(GetComponent("Animator"));
		// 把动画第1层的权值设置为1，也就打开了第一层动画，这一层是动作动画，我们把他保留，用于动作控制，想控制什么动作，就在这一层动画制作动作。
		if (animator.layerCount > 1) {
			animator.SetLayerWeight(1, 1f);
		}
	}
	public virtual void Update() {
		bool is_true_var = ((bool)(true));
		// 把当前动画状态信息保存到 baseCurrentState， otherMovesCurrentState 变量中
		baseCurrentState = animator.GetCurrentAnimatorStateInfo(0);
		baseNextState = animator.GetNextAnimatorStateInfo(0);
		// 如果动画层级大于1，就保存当前动画状态信息
		if (animator.layerCount > 1) {
			otherMovesCurrentState = animator.GetCurrentAnimatorStateInfo(1);
		}
		// 方向键 
		if (Input.GetKeyDown(KeyCode.W)) {
			// direction_type codes are 1 for W, 2 for S, 3 for A and 4 for D. Pressing the key
			// opposite the current direction sets 0, and otherwise the pressed key's code is set.
			// For example, from 2, W gives 0 and a second W gives 1.
			if (animator.GetInteger("direction_type") == 2) {
				animator.SetInteger("direction_type", 0);
			} else {
				animator.SetInteger("direction_type", 1);
			}
		}
		if (Input.GetKeyDown(KeyCode.S)) {
			if (animator.GetInteger("direction_type") == 1) {
				animator.SetInteger("direction_type", 0);
			} else {
				animator.SetInteger("direction_type", 2);
			}
		}
		if (Input.GetKeyDown(KeyCode.A)) {
			if (animator.GetInteger("direction_type") == 4) {
				animator.SetInteger("direction_type", 0);
			} else {
				animator.SetInteger("direction_type", 3);
			}
		}
		if (Input.GetKeyDown(KeyCode.D)) {
			if (animator.GetInteger("direction_type") == 3) {
				animator.SetInteger("direction_type", 0);
			} else {
				animator.SetInteger("direction_type", 4);
			}
		}
		// 射击
		if (Input.GetKeyDown(KeyCode.E)) {
			// E and C each flip their bool on every press.
			if (animator.GetBool("is_shoot") == true) {
				animator.SetBool("is_shoot", false);
			} else {
				animator.SetBool("is_shoot", true);
			}
		}
		// 蹲下
		if (Input.GetKeyDown(KeyCode.C)) {
			if (animator.GetBool("is_crouch") == true) {
				animator.SetBool("is_crouch", false);
			} else {
				animator.SetBool("is_crouch", true);
			}
		}
		// 开枪
		if (Input.GetKeyDown(KeyCode.F)) {
			animator.SetBool("is_attack", true);
			// is_attack is cleared once layer 1 reaches melee, which also hands rib_obj back to
			// Update.
			rib_control_mode = 1;
		}
		// 开枪 trigger
		if (Input.GetKeyDown(KeyCode.V)) {
			// The Animator consumes trigger parameters itself, so this one needs no reset here.
			animator.SetTrigger("rifle_trigger");
		}
		// 换弹
		if (Input.GetKeyDown(KeyCode.R)) {
			animator.SetBool("is_reload", true);
		}
		// 受击
		if (Input.GetKeyDown(KeyCode.G)) {
			animator.SetBool("is_hit", true);
		}
		// 开车
		if (Input.GetKeyDown(KeyCode.P)) {
			// is_true_var is always true, so this plainly toggles is_pilot together with
			// rib_control_mode.
			if (animator.GetBool("is_pilot") == is_true_var) {
				animator.SetBool("is_pilot", false);
				rib_control_mode = 0;
			} else {
				animator.SetBool("is_pilot", true);
				rib_control_mode = 1;
			}
		}
		// 如果当前动画为 Walk 或者 slow_walk就可以做跳跃操作
		if (baseCurrentState.IsName("Base.Walk") || baseCurrentState.IsName("Base.slow_walk")) {
			// 如果按下 空格 键，并且当前没有跳跃过
			if (Input.GetKeyDown(KeyCode.Space) && !animator.GetBool("Jump")) {
				// 设置 Jump 参数为 true，让动画从当前状态切换到 Jump 动画状态
				animator.SetBool("Jump", true);
				// 增加一个向上的力
				GetComponent<Rigidbody>().AddForce(Vector3.up * 280f);
			}
		}
		// 如果当前动画是 Jump
		else if (baseCurrentState.IsName("Base.Jump")) {
			// 游戏需求：点击跳后，向上起跳，到最高点然后走跳下落的动画2，这个时候让Jump为false，从当前Jump动画状态转化到走 动画1
			if (!animator.IsInTransition(0)) {
				animator.SetBool("Jump", false);
			}
		}
		if (otherMovesCurrentState.IsName("OtherMoves.hit")) {
			animator.SetBool("is_hit", false);
		}
		if (otherMovesCurrentState.IsName("OtherMoves.melee")) {
			animator.SetBool("is_attack", false);
			rib_control_mode = 0;
		}
		if (otherMovesCurrentState.IsName("OtherMoves.reload")) {
			animator.SetBool("is_reload", false);
		}
		if (rib_control_mode == 0) {
			// Sets the rotation to this object's Euler angles plus a fixed offset. For example,
			// camera_axis 30 and own angles (0, 90, 0) give (150, 312, 90).
			rib_obj.transform.eulerAngles = transform.eulerAngles + new Vector3(180 - camera_axis, 222f, 90f);
		}
	}
	public virtual void Main() {}
}
