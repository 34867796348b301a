 /*
  * Precomputes Animator hash ids once, when the class is first used, so callers pass ints instead
  * of hashing strings. Each string must match the Animator Controller exactly. A string that
  * differs still yields a hash, but that hash matches no parameter or state.
  */
 using UnityEngine;

///////////////////////////////////////////////////////
// The defined constants                             //
///////////////////////////////////////////////////////
public class FlexiHash {
	/// <summary>
	/// These are parameter ids, for Animator calls such as SetBool, SetFloat or GetFloat.
	/// </summary>
	public static readonly int anim_jump = Animator.StringToHash ("Jump");
	public static readonly int anim_speed = Animator.StringToHash ("Speed");
	public static readonly int anim_is_attack = Animator.StringToHash ("is_attack");
	public static readonly int anim_attack_type = Animator.StringToHash ("attack_type");
	public static readonly int anim_is_hit = Animator.StringToHash ("is_hit");
	public static readonly int anim_is_shoot = Animator.StringToHash ("is_shoot");
	public static readonly int anim_is_reload = Animator.StringToHash ("is_reload");
	public static readonly int anim_is_slow = Animator.StringToHash ("is_slow");
	public static readonly int anim_is_crouch = Animator.StringToHash ("is_crouch");
	public static readonly int anim_is_dash = Animator.StringToHash ("is_dash");
	public static readonly int anim_is_pilot = Animator.StringToHash ("is_pilot");
	public static readonly int anim_direction_type = Animator.StringToHash ("direction_type");
	public static readonly int anim_rifle_trigger = Animator.StringToHash ("rifle_trigger");
	public static readonly int anim_collider_y = Animator.StringToHash ("ColliderY");
	public static readonly int anim_collider_height = Animator.StringToHash ("ColliderHeight");
	/// <summary>
	/// These are state ids built from layer-qualified paths, with the layers named Base and
	/// OtherMoves. They are meant for comparing against a state's full path hash rather than for
	/// parameter calls.
	/// </summary>
	public static readonly int anim_base_walk = Animator.StringToHash ("Base.Walk");
	public static readonly int anim_base_slow_walk = Animator.StringToHash ("Base.slow_walk");
	public static readonly int anim_base_jump = Animator.StringToHash ("Base.Jump");
	public static readonly int anim_base_jump_attack = Animator.StringToHash ("Base.jump_attack");
	public static readonly int anim_base_roaring = Animator.StringToHash ("Base.roaring");
	public static readonly int anim_other_hit = Animator.StringToHash ("OtherMoves.hit");
	public static readonly int anim_other_attack = Animator.StringToHash ("OtherMoves.attack");
	public static readonly int anim_other_reload = Animator.StringToHash ("OtherMoves.reload");
	public static readonly int anim_other_melee = Animator.StringToHash ("OtherMoves.melee");
}
