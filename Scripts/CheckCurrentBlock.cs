/*
 * Each frame, reads the block ids at the player's feet and one unit above, and turns them into
 * flags on the shared player and controller objects: head blocked, buried, in water and on ladder.
 * Below a height limit it also sends a fall-death message. After all updates it clamps the
 * position unless the player is riding a vehicle.
 */
using UnityEngine; 

public class CheckCurrentBlock : MonoBehaviour {
	
	private vp_FPSController comp;
	private vp_FPSPlayer player_comp;
	
	private int current_bk;
	private Vector3 current_bk_pos;
	
	private int current_up_bk;
	private Vector3 current_up_bk_pos;
	
	private int forward_bk;
	private Vector3 forward_bk_pos;
	
	/// <summary>
	/// Counts seconds spent continuously in block id 8 and is reset whenever the feet leave it.
	/// </summary>
	private float time_from_in_water = 0;

	void Start () {
		comp = vp_FPSPlayer.SP.Controller;
		player_comp = vp_FPSPlayer.SP;
		time_from_in_water = 0;
    }
	
	void Update () {
		try{
		    current_bk = MyWorld.getCurrentBlock(transform.position);
		    current_up_bk = MyWorld.getCurrentBlock(transform.position + new Vector3(0, 1, 0));
		}
		catch ( System.Exception ) {
			// A failed lookup skips the whole frame, so every flag keeps its value from the
			// previous frame.
			return;	
		}
		
		//顶头方块检测
		if(current_up_bk != 0 ){
			player_comp.is_up_block = true;
		}
		else{
			player_comp.is_up_block = false;
		}

        //地面碰撞检测
		if ( current_bk == -1 || current_bk == 0 
			|| flexi_block_util.is_real_obj(current_bk) 
			|| flexi_block_util.is_object(current_bk) 
			|| flexi_block_util.is_rotatable(current_bk)){
			comp.is_buried = false;
			time_from_in_water = 0;
			comp.in_water = false;			
			//爬梯子特殊处理
			if((current_bk % 10000 == 65)
			|| (current_up_bk % 10000 == 65)){
				comp.set_ladder(true);
			}
			else{
				comp.set_ladder(false);
			}
		}
        else if (current_bk == 8) {
  			comp.is_buried = false;
  			time_from_in_water += Time.deltaTime;
  			// Water only takes effect after 0.3 s; at 60 fps that is about 18 frames, so brief
  			// contact does not switch the player into water.
  			if(time_from_in_water >= 0.3f)
  				comp.in_water = true;
			comp.is_ladder = false;
  		}
		else{
			comp.is_buried = true;
			time_from_in_water = 0;
			comp.in_water = false;	  
			comp.is_ladder = false;		
		}        	
		//掉落死亡检测
	  	if(transform.position.y <= GameParams.FALL_DEATH_HEIGHT && !FmStatSharp.is_dedicated){
		    gameObject.SendMessage("player_death_fall",SendMessageOptions.DontRequireReceiver);			
		}
	} /* Update  */

	void LateUpdate() {
		if (!vp_FPSPlayer.SP.is_riding_vehicle())
			FlexiMoveUtil.CheckMoveRange(transform);
	} /* LateUpdate */
}
