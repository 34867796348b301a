/*
 * Spawns a random prefab from createThis near this transform every init_cd seconds, and shortens
 * init_cd by 0.1 on each dynamic interval, down to 1.
 */
using UnityEngine; 

public class ZombieCreator : MonoBehaviour {
	public float CD = 4;
	public GameObject[] createThis;
	public float rndNr;	
	
	public float dynamic_cd_update_interval = 30;
	public float dynamic_cd = 30;//动态刷新趋势调整间隔
	public float init_cd = 2.5f;//当前时间点的cd

	void Update (){
		CD -= Time.deltaTime;
		dynamic_cd -= Time.deltaTime;
		if(CD < 0){
			rndNr = (Mathf.Ceil(Random.value * createThis.Length));
			rndNr = rndNr - 1;//由于Mathf.Ceil(Random.value * createThis.Length)可能得到createThis.Length值，所以需要-1
			// The x offset ranges from -5 to +3, so spawns lean to the negative side.
			Instantiate( createThis[(int)rndNr], new Vector3( transform.position.x - 5 + Random.value * 8f, transform.position.y, transform.position.z ), transform.rotation );
			CD = init_cd;
		}

		//动态调整 过段时间对刷新速率进行增加(世界活跃度调节)
		if(dynamic_cd < 0){
			// Starting from 2.5, this reaches the floor of 1 after 15 steps, which is 450 s at the
			// default interval.
			init_cd = Mathf.Max(1f,init_cd - 0.1f);
			dynamic_cd = dynamic_cd_update_interval;
		}
    }
}
