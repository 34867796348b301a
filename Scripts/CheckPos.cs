/*
 * Each frame, lifts the object one unit while its position lies inside a block that is not -1,
 * empty, a flexi, object or rotatable type, or id 8 (water). Repeated frames keep pushing it up
 * until it is clear.
 */
using UnityEngine; 

public class CheckPos : MonoBehaviour {
	
	private int current_bk;
	private Vector3 current_bk_pos;
	
	private Transform my_transform;
	
	void Start () {
		my_transform = transform;
	} /* Start  */
	
	
	void Update () {
		current_bk = MyWorld.getCurrentBlock(my_transform.position);
		
		if ( current_bk == -1 || current_bk == 0 ) {
			return;
		}
		
		//处理load的时候有方块挡住player.但又不对人走上去进行限制.flexi_block
		if ( flexi_block_util.is_real_obj(current_bk) ){
			return;	
		}
		
		//处理load的时候有方块挡住player.但又不对人走上去进行限制.object(frame carve)
		if ( flexi_block_util.is_object(current_bk) ){
			return;	
		}
		
		//处理load的时候有方块挡住player.但又不对大会旋转通过进行限制.rotatable
		if ( flexi_block_util.is_rotatable(current_bk) ){
			return;	
		}
		
		//水体
		if ( current_bk == 8 ){
			return;	
		}
		
		my_transform.position = my_transform.position + new Vector3(0,1,0);		
	} /* Update  */
}
