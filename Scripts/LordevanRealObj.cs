/*
 * Keeps this GameObject listed in the chunk MyWorld returns for its position, moves it between
 * chunks as it travels, and delists it when it is destroyed.
 */
using UnityEngine;

public class LordevanRealObj : MonoBehaviour {

	public Chunk parent_chunk;
	private Chunk _chunk;

	private void Start () {
	
	}

	private void Update () {
		check_parent_chunk();
	}

	private void check_parent_chunk() {
		_chunk = MyWorld.getChunkWithPos( transform.position );
		if ( parent_chunk == null ) {
			if ( _chunk != null ) {
				parent_chunk = _chunk;
				parent_chunk.add_real_obj( gameObject );
			}
		} else {
			// On a chunk change the object is delisted from the old chunk. If the new lookup is
			// null, parent_chunk stays null until the object is inside a chunk again.
			if ( parent_chunk != _chunk ) {
				parent_chunk.remove_real_obj( gameObject );
				parent_chunk = _chunk;
				if ( parent_chunk != null ) {
					parent_chunk.add_real_obj( gameObject );
				}
			}
		}
	}

	public void remove_parent_chunk() {
		if ( parent_chunk != null ) {
			parent_chunk.remove_real_obj( gameObject );
		}
	}

	private void OnDestroy() {
		remove_parent_chunk();
	}
}
