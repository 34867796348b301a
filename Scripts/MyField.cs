/*
 * Holds one field of the world map. It keeps a flat block array, a matching damage array and a
 * grid of Chunk objects sized by MyWorld constants. load_fld creates the chunks and block storage.
 * On a non-client it then reads the field's .fld file, either inline or as a dispatched task, and
 * flags the bordering chunks of neighbouring fields for rebuild. findUpdatedChunk picks the next
 * chunk to rebuild, and call_update_chunk refreshes its mesh makers. unload_fld saves when
 * need_save is set, destroys chunk meshes and resets the chunk array; the loaded flag gates most
 * methods.
 */
using UnityEngine;
using UnityThreading;

public class MyField{
	/// <summary>
	/// Block ids, one per cell, replaced wholesale by the array read from file on load.
	/// </summary>
	public short[] blocks;
	public byte[] damages;
	public int hSize;
	public int vSize;
	public int x;
	public int z;
	public Chunk[] chunks;
	/// <summary>
	/// Index of the chunk handled by the latest scan_chunks call.
	/// </summary>
	public int chunk_scan_index;
	public bool loaded;
	public bool is_loading;
	public bool need_update;
	public bool need_save;
	

	//コンストラクタ
	public MyField( int _x, int _z, int _hsize, int _vsize ) {
		hSize = _hsize;
		vSize = _vsize;
		x = _x;
		z = _z;
		chunk_scan_index = 0;
		loaded = false;
		is_loading = false;
		need_update = true;
		need_save = false;
	}

	//ブロックデータを配置する：SubThreadで実行
	public void allocate_blocks() {
		// hSize covers both horizontal extents and vSize the vertical, so hSize 64 and vSize 128
		// give 524288 cells.
		blocks = new short[ hSize * hSize * vSize ];
		damages = new byte[ hSize * hSize * vSize ];
		for( int i = 0; i < ( hSize * hSize * vSize ); i++ ) 
			damages[ i ] = 0;
	}

	//ブロックデータを解放する：SubThreadで実行
	public void deallocate_blocks() {
		blocks = null;
		damages = null;
	}

	//チャンクを更新する
	public void refresh_next_chunks( int p_cx, int p_cz ) {
		if( !loaded ) return;
		need_update = true;
		for( int ix = 0 ; ix < MyWorld.CHUNKMAX ; ix++ ) {
			for( int iy = 0 ; iy < MyWorld.CHUNKVMAX ; iy++ ) {
				for( int iz = 0 ; iz < MyWorld.CHUNKMAX ; iz++ ) {
					if( ( ix == p_cx && iz == p_cz ) 
						|| ( ix == p_cx && p_cz == -1 ) || ( iz == p_cz && p_cx == -1 ) ) {
						Chunk chk = chunks[ MyWorld.toChunkIndex( ix, iy, iz ) ];
						chk.needBlockUpdate = true;
						chk.needWaterUpdate = true;
						chk.needItemUpdate = true;
					}
				}
			}
		}
	}

	public void scan_chunks() {
		if( !loaded) return;
		// Increments before scanning and wraps to 0 after the last chunk, so each call scans
		// exactly one chunk in a repeating cycle.
		if( chunk_scan_index >= chunks.Length - 1 ) chunk_scan_index = 0;
		else chunk_scan_index ++;
		chunks[ chunk_scan_index ].scan_chunk_blocks();
	}

	//ファイルからフィールドを読み込み配置する
	public void load_fld() { load_fld( false ); }
	public void load_fld( bool is_thread ) {
		// Chunks are created before the client check, so clients get chunks and an empty block
		// array and are marked loaded without reading any file.
		insert_chunks();

		allocate_blocks();
		//ClientならFieldInitをスキップ
		if( FlexiNetworkManager.is_client() ) {
			loaded = true;
			return;
		}
		string _fld_file_name = FlexiDataManager.get_file_name( MyWorld.map_folder_name + "/field/" + x + "_" + z + ".fld" );
		// In thread mode loaded stays false until the task finishes, so scan_chunks and
		// findUpdatedChunk return early meanwhile.
		if( is_thread ) {
			is_loading = true;
			UnityThreadHelper.TaskDistributor.Dispatch(() => { load_fld_from_file( _fld_file_name ); } );
		}
		else load_fld_from_file( _fld_file_name );
	}

	//MainThreadからフィールドデータを扱うように修正する
	public void load_fld_from_file( string _fld_file_name ) {

		FlexiMapField _fld = FlexiNbt.load_field( _fld_file_name );
		// A null result leaves loaded false, and in thread mode is_loading stays true.
		if( _fld == null ) return;
		blocks = _fld.blocks;
		int block_xz_max = MyWorld.CHUNKMAX * MyWorld.CHUNKSZ;
		loaded = true;
		is_loading = false;
		need_update = true;
		
		update_next_fld();
	}

	//フィールドをファイルにセーブする
	public void save_field( bool is_thread = false ) {
		// The copy is taken on the calling thread, so a dispatched save writes a snapshot
		// unaffected by later block edits or by unload_fld nulling blocks.
		short[] save_blocks = new short[ blocks.Length ];
		string _path_str = FlexiDataManager.get_file_name( MyWorld.map_folder_name + "/field/" + x.ToString() + "_" + z.ToString() + ".fld" );
		//サブスレッドで読み込んだMyblocks全体のコピーをセーブ用に作る
		for( int i = 0 ; i < blocks.Length ; i++ ) 
			save_blocks[ i ] = blocks[ i ];
		
		// Header sizes come from the world constants, not from hSize and vSize.
		FlexiMapField save_data = new FlexiMapField( (short)( MyWorld.CHUNKMAX * MyWorld.CHUNKSZ ), (short)( MyWorld.CHUNKVMAX * MyWorld.CHUNKSZ ), save_blocks, x, z );
		if( is_thread ) {
			UnityThreadHelper.TaskDistributor.Dispatch(() => {
				FlexiNbt.save_field( _path_str, save_data );
			});		
		}
		else {
			FlexiNbt.save_field( _path_str, save_data );
		}
	}

	//ファイルのセーブはメインスレッドで行い、その他の処理はMapWorkerスレッドで行う
	public void unload_fld() { unload_fld( false );	}
	public void unload_fld( bool is_thread ) {
		// need_save is cleared right after the call, even while a dispatched write is still
		// pending.
		if( need_save ) {
			save_field( is_thread );
			need_save = false;
		}

		//Blockメッシュを削除する
		deallocate_blocks();
		if( loaded ) {
			for( int ci = 0; ci < chunks.Length ; ci++ ) {
				//ブレークは配列で処理するのでMainThreadでは処理しない、
				if( chunks[ci].loaded ) {
					if( chunks[ci].block_maker != null ) GameObject.Destroy( chunks[ci].block_maker.gameObject );
					if( chunks[ci].item_maker != null ) GameObject.Destroy( chunks[ci].item_maker.gameObject );
					if( chunks[ci].water_maker != null ) GameObject.Destroy( chunks[ci].water_maker.gameObject );
					chunks[ci].needBlockUpdate = true;
					chunks[ci].needItemUpdate = true;
					chunks[ci].needWaterUpdate = true;
					chunks[ci].loaded = false;
				}
			}
		}
		// Fresh empty array; insert_chunks fills it on the next load.
		chunks = new Chunk[ MyWorld.CHUNKMAX * MyWorld.CHUNKVMAX * MyWorld.CHUNKMAX ];
		loaded = false;
	}

	//チャンクの更新をナナメ隣のフィールドに伝播させる
	public void update_next_fld() {
		if( x > 0 ) {
			MyWorld.flds[ x-1, z ].refresh_next_chunks( MyWorld.CHUNKMAX - 1, -1 );
			if( z > 0 ) MyWorld.flds[ x-1, z-1 ].refresh_next_chunks( MyWorld.CHUNKMAX - 1, MyWorld.CHUNKMAX - 1 );
			if( z < MyWorld.FLDMAX - 1 ) MyWorld.flds[ x-1, z+1 ].refresh_next_chunks( MyWorld.CHUNKMAX - 1, 0 );
		}
		if( z > 0 ) {
			MyWorld.flds[ x, z-1 ].refresh_next_chunks( -1, MyWorld.CHUNKMAX - 1 );
			if( x < MyWorld.FLDMAX - 1 ) MyWorld.flds[ x+1, z-1 ].refresh_next_chunks( 0, MyWorld.CHUNKMAX - 1 );
		}
		if( z < MyWorld.FLDMAX - 1 ) {
			MyWorld.flds[ x, z+1 ].refresh_next_chunks( -1, 0 );
			if( x < MyWorld.FLDMAX - 1 ) MyWorld.flds[ x+1, z+1 ].refresh_next_chunks( 0, 0 );
		}
		if( x < MyWorld.FLDMAX - 1 ) {
			MyWorld.flds[ x+1, z ].refresh_next_chunks( 0, -1 );
		}
	}

	//チャンクを配置する
	public void insert_chunks() {
		for( int ix = 0 ; ix < MyWorld.CHUNKMAX ; ix ++ ) {
			for( int iy = 0 ; iy < MyWorld.CHUNKVMAX ; iy ++ ) {
				for( int iz = 0 ; iz < MyWorld.CHUNKMAX ; iz ++ ) {
					Chunk chunk = new Chunk( MyWorld.CHUNKSZ, ix, iy, iz, x, z );
					chunk.needBlockUpdate = true; //初回起動ならUpdateをONにする
					chunk.needItemUpdate = true;
					chunk.needWaterUpdate = true;
					chunks[ MyWorld.toChunkIndex( ix, iy, iz ) ] = chunk;
				}
			}
		}
	}

	//ブロックの配置を置き換える
	public void swap_all_blocks( short p_current_block, short p_change_block ) {
		for( int i = 0 ; i < blocks.Length ; i++ ) {
			if( blocks[ i ] == p_current_block ) blocks[ i ] = p_change_block;
		}
	}

	/// <summary>
	/// Returns the xz Manhattan distance between a position and a chunk's location. With CHUNKMAX
	/// 8, chx 2 and f_x 1, the x term compares against 10; a null chunk yields 9999 so it fails
	/// every range test.
	/// </summary>
	static public float is_range_chunk( Vector3 from_pos, Chunk to_chunk ) {
		if( to_chunk == null ) return 9999f;
		float _range = Mathf.Abs( from_pos.x - ( to_chunk.chx + to_chunk.f_x * MyWorld.CHUNKMAX ) )
			+ Mathf.Abs( from_pos.z - ( to_chunk.chz + to_chunk.f_z * MyWorld.CHUNKMAX ) );
		return _range;
	}

	//次に処理するチャンクを探す＞現在は要求順
	static public int chunk_view_range = 5;
	static public int chunk_destroy_range = 7;
	/// <summary>
	/// Searches in order: while first load is active, the first chunk needing update within
	/// distance 6; then any with update_priority 0; then the lowest nonzero priority. The chosen
	/// chunk is marked loaded; if none is chosen it may start a map scan and returns null.
	/// </summary>
	public Chunk findUpdatedChunk() {
		if( !loaded ) return null;
		float _range;
		Vector3 _player_pos = FlexiGameController.get_player_chunk_pos();
		int ii = 0 ;
		Chunk max_priority_chunk= null;
		if( MyWorld.is_first_load ) {
			// Local flag, separate from the field of the same name; it ends first-load mode once
			// no nearby pending chunk has network_stats below 2.
			bool is_loading = false;
			for( ii = 0 ; ii < chunks.Length ; ii++ ) {
				_range = is_range_chunk( _player_pos, chunks[ ii ] );
				if( chunks[ ii ] != null && chunks[ ii ].need_update() && _range <= 6 ) {
					if( chunks[ ii ].network_stats < 2 ) is_loading = true;
					if( FlexiNetworkManager.is_client() ) {
						if( chunks[ ii ].network_stats != 0 && chunks[ ii ].network_stats != 2 ) continue;
					}
					chunks[ ii ].loaded = true;
					return chunks[ ii ];
				}
			}
			if( !is_loading ) MyWorld.is_first_load = false;
		}
		for( ii = 0 ; ii < chunks.Length ; ii++ ) {
			// Constant, so the range test passes whenever chunk_view_range is at least 3.
			_range = 3f; //ブロック平面からの距離 3
			if( chunks[ ii ] != null && chunks[ ii ].need_update() && _range <= chunk_view_range ) {
				if( chunks[ ii ].update_priority == 0 ) {
					if( FlexiNetworkManager.is_client() ) {
						if( chunks[ ii ].network_stats != 0 && chunks[ ii ].network_stats != 2 ) continue;
					}
					chunks[ ii ].loaded = true;
					return chunks[ ii ];
				}
				else if( max_priority_chunk == null || max_priority_chunk.update_priority > chunks[ ii ].update_priority ) {
					// Unlike the priority-0 branch, this client filter applies only when
					// world_type is 2.
					if( FmStatSharp.world_type == 2 && FlexiNetworkManager.is_client() && chunks[ ii ].network_stats != 0 
						&& chunks[ ii ].network_stats != 2 ) continue;
					max_priority_chunk = chunks[ ii ];
				}
			}
		}
		//update_priorityが高いものがあればそこから＞自ブロックを走査する＞自動更新はブロック送出なのでこの動作をしない
		if( max_priority_chunk != null ) {
			max_priority_chunk.loaded = true;
			return max_priority_chunk;
		}
		//block_scanするかどうか判断する
		if( FlexiGameController.last_map_scan_time == 0
			|| ( FlexiGameController.need_scan && FlexiGameController.passed_time > ( FlexiGameController.last_map_scan_time + FlexiGameController.map_scan_interval ) ) ) {
			if( !FmStatSharp.is_edit_mode ) FlexiGameController.exec_map_scan();
		}
		return null;
	}

	//チャンクオブジェクトの更新をする
	public void call_update_chunk() {
		for( int i = 0 ; i < chunks.Length ; i ++ ) {
			// A null entry ends the whole loop, so later chunks are not updated either.
			if( chunks[ i ] == null ) return; //配列とのInitが済んでいない
			if( chunks[ i ].block_maker != null ) chunks[ i ].block_maker.UpdateBlock();
			if( chunks[ i ].item_maker != null ) chunks[ i ].item_maker.UpdateBlock();
			if( chunks[ i ].water_maker != null ) chunks[ i ].water_maker.UpdateBlock();
		}
	}


}
