/*
 * Shows directional damage indicators by handing each signal to the next damage_arrow in a fixed
 * pool, in round-robin order. Awake publishes the instance in the static SP, and Start caches the
 * damage_arrow components from damage_arrow_objs. A hit position is turned into an angle in
 * degrees before it is passed to an arrow.
 */
using UnityEngine;

public class FlexiDamageArrowManager : MonoBehaviour {

	public static FlexiDamageArrowManager SP;

	// フェード値
	public float damaged_effect_amount;

	public GameObject[] damage_arrow_objs;

	private damage_arrow[] comp_da_objs;

	private int current_da_index;

	// ********** **********

	void Awake () {

		SP = this;

	}

	void Start () {

		this.current_da_index = 0;

		this.comp_da_objs = new damage_arrow[this.damage_arrow_objs.Length];

		for(int i=0;i<this.damage_arrow_objs.Length;i++){

			this.comp_da_objs[i] = this.damage_arrow_objs[i].GetComponent<damage_arrow>();

		}

	}

	// ********** **********

	public void disp_damage_signal(float deg){

		this.increment_da_index();

		// The index is advanced before use, so the first signal goes to arrow 1, or to arrow 0
		// when the pool has only one arrow.
		this.comp_da_objs[this.current_da_index].show_signal(deg);

	}

	/// <summary>
	/// The angle is the negated atan2 of x over z in degrees: (0,0,1) gives 0 and (1,0,1) gives
	/// -45.
	/// </summary>
	public void disp_damage_signal_by_pos(Vector3 pos){

		// ダメージ値から角度を求める
		float t_deg = -Mathf.Atan2(pos.x,pos.z) * 180.0f / Mathf.PI;

		this.disp_damage_signal(t_deg);

	}

	public void increment_da_index(){

		this.current_da_index += 1;

		// Wraps back to the first arrow, so a new hit reuses the arrow that has gone longest
		// without one.
		if(this.current_da_index >= this.damage_arrow_objs.Length){

			this.current_da_index = 0;

		}

	}
	
}
