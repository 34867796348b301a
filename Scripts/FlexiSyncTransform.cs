/*
 * Makes this networked object follow a target transform every frame and carries an attached child
 * player along with it. The target's network id is a SyncVar filled in by set_convex_obj_to_chunk.
 * Clients turn that id back into a transform in OnStartClient through ClientScene.objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class FlexiSyncTransform : NetworkBehaviour {
	
	public Transform target_transform;
	public Transform child_player;
	Vector3 pre_pos;
	Quaternion pre_rot;
	
	[SyncVar]
	public NetworkInstanceId target_net_id;

	void LateUpdate () {

		if (child_player != null) {
			// The player's offset and this object's rotation are captured before the move, so the
			// player can be put back at the same relative place afterwards.
			pre_pos = child_player.position - this.transform.position;
			pre_rot = this.transform.rotation;
		}

		//ブロックの位置を同期させる
		if (target_transform != null) {
			this.transform.position = target_transform.position;
			this.transform.rotation = target_transform.rotation;
		}

		if (child_player != null) {
			// Rotating the old offset by the change in rotation keeps the player fixed relative to
			// the moving object; a 90° turn swings the offset round by 90°.
			child_player.position = this.transform.position + this.transform.rotation * Quaternion.Inverse(pre_rot) * pre_pos;
		}
	}
	
	public void set_child_player(Transform p_transform)
	{
		child_player = p_transform;
	}
	
	public void remove_child_player()
	{
		child_player = null;
	}

	public void set_convex_obj_to_chunk()
	{
		ChunkMaker cm = this.GetComponent<ChunkMaker>();
		cm.set_target_convex_comp( target_transform.gameObject.GetComponent<FlexiBlockDropShip>() );
		// Needs target_transform to be set and to carry both NetworkIdentity and
		// FlexiBlockDropShip.
		target_net_id = target_transform.gameObject.GetComponent<NetworkIdentity>().netId;
	}
	
	void set_target_from_net_id()
	{
		
		NetworkIdentity target_identity;
		// If the target has not spawned on this client yet, target_transform is left as it was and
		// only a log line is written.
		if (ClientScene.objects.TryGetValue (target_net_id, out target_identity) && target_identity != null) {
			target_transform = target_identity.gameObject.transform;
		} else {
			Debug.Log("ClientScene.objects[target_net_id] is null");
		}
	}

	public override void OnStartClient ()
	{
		Debug.Log ("OnStartClient FlexiSyncTransform");
		base.OnStartClient ();
		
		set_target_from_net_id ();
	}

}
