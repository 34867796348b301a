/*
 * Defines the custom message ids and message bodies for a Unity UNet (UnityEngine.Networking)
 * multiplayer game: map and chunk transfer, player records and names, kills and scores, chat,
 * effects, missions, vehicles and seats, and team results. Each body class derives from
 * MessageBase and overrides Serialize and Deserialize to write and read its public fields in one
 * fixed order, so the two methods of a class must stay in step field by field and type by type, or
 * every later field is misread. Ints go out through WritePackedUInt32 after a cast to uint and
 * come back cast to int, while floats, bools, vectors, quaternions, strings and NetworkInstanceId
 * use the writer's typed overloads. Nothing in this file binds an id constant to a body class;
 * that pairing belongs to the code that sends and handles them.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Acts only as a container: it holds the id constants and the nested message classes and has no
/// fields or methods of its own.
/// </summary>
public class FlexiRemoteMsg
{
	/// <summary>
	/// Ids run one by one from 200 to 259 with no gaps and no repeats, so a new message can take
	/// 260 without colliding with any existing id.
	/// </summary>
	public const short MapBasicInfoId = 200;	//client to server
	public const short RequestChunkId = 201;	//client to server
	public const short ReplyChunkId = 202;	//server to client
	/// <summary>
	/// This pair and the other ToServer/ToClient pairs below use two ids for what may be one body
	/// class, so a handler can tell which way a message is travelling from its id alone.
	/// </summary>
	public const short ToServerChunkDamageId = 203;
	public const short ToClientChunkDamageId = 204;
	public const short FirstSyncPlayerListId = 205;	//server to client
	public const short ToServerTellOurNameId = 206;	//client to server
	public const short ToClientTellOurNameId = 207;	//server to client
	public const short ToServerKilledById = 208;	//server only
	public const short ToClientKilledById = 209;	//client only
	public const short DestroyPointId = 210;	//server only
	public const short SyncTimeId = 211;	//server to client
	public const short RevReadyId = 212;	//server to client
	public const short GameOverId = 213;	//server to client
	public const short FlexiMineDeadId = 214;	//server to client
	public const short FlexiMineChgTicketId = 215;	//server to client
	public const short FlexiMineClientRespawnId = 216;	//client(inverted) to server
	public const short FlexiMineRpcRespawnId = 217;	//server(inverted) to client
	public const short ShowReadyTimesId = 218;	//server to client
	public const short ToServerChatMesId = 219;	//client to server
	public const short ToClientChatMesId = 220;	//server to client
	public const short ToServerDrawBulletLineId = 221;	//client(inverted) to server
	public const short ToClientDrawBulletLineId = 222;	//server(inverted) to client
	public const short PutSentryGunId = 223;	//server only
	public const short FlexiMineClientRemoveId = 224;	//server to client,server to server(inverted)
	public const short RocketSpawnId = 225;	//server to client
	public const short SetPlayerTeamId = 226;	//server to client
	public const short UnlockMoveId = 227;	//server to client
	public const short ResetAllPlayersId = 228;	//server to client
	public const short StartPvpCountdownId = 229;	//server only
	public const short SyncGameStatsId = 230;	//server to client
	public const short ChunkSetBlockId = 231;	//server to client
	public const short SyncPlayerViewIdId = 232;	//, client to server, server to client
	public const short ToServerCommonEffectId = 233;	//, client to server
	public const short ToClientCommonEffectId = 234;	//, server to client
	public const short SpawnTitanId = 235;	//server only, server to client(when ready time is over)
	public const short RequestBlockObjId = 236;	//, client to server
	public const short ReplyBlockObjId = 237;	//, server to client
	public const short ToServerChangeBlockObjId = 238;	//, client to server
	public const short ToClientChangeBlockObjId = 239;	//, server to client
	public const short InGameMissionId = 240;	//, server to client
	public const short CurrentDestructionsId = 241;	//, server to client
	public const short CurrentMissionTimeId = 242;	//, server to client
	public const short CurrentMissionAchievedId = 243;	//, server to client
	public const short BlockVehicleDamageId = 244;	//, server to client
	/// <summary>
	/// Ids up to this one sit above the caution line; ids after it are the ones that line applies
	/// to.
	/// </summary>
	public const short MapSyncCompletedId = 245;	//, client to server
	//wwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwww[CAUTION]Please be careful of message exceed 2048 bytesxxxxxxxxxxxxxxxxxxxxxwwwwwwwwwwwwwwwwwwwwwww
	public const short RequestSyncRidersId = 246;	//, client to server
	public const short SendRiderInfoId = 247;	//, server to client
	public const short RequestChangeSeatId = 248;	//, client to server
	public const short ReplyChangeSeatId = 249;	//, server to client
	public const short TeamScoreId = 250;	//, server to client
	public const short GeneralMessageId = 251;	//, server to client

	public const short PvpPlayersCntId = 252;	//team biology pvp only, server to client
	public const short PlayerInfoChangedId = 253;	//pvp only, client to server
	public const short ToClientPlayerInfoChangedId = 254;	//pvp only, server to client
	public const short RequestPlayerListId = 255;	//client to server

	//Since we exceed 256 messages, we have to get rid of zone coding..
	public const short KillAssistId = 256;	//, server to client
	public const short ToServerOtherScoreId = 257;	//, client to server
	public const short ToClientOtherScoreId = 258;	//, server to client
	public const short WinLoseScoreId = 259;	//, server to client

	#region Maps synchronization

	//for both MapBasicInfo and Destructible GameObject Chunk
	//client to server
	public class MapBasicInfoMsg : MessageBase
	{
		/// <summary>
		/// Fields are written and read in declaration order: four packed ints, the spawn Vector3,
		/// the bool, the offset float, two more packed ints, then the file name string.
		/// </summary>
		public int fld_max;	//number of chunk file for one dimentional direction , minimal size per chunk is 128 blocks
		public int c_max;	//chunk size of the map one dimentional direction
		public int v_max;	//field size of the map one dimentional direction(fld_max * c_max)
		public int c_size;	//block cube size in one dimentional per chunk defalut is 32
		public Vector3 is_pos;	//initial spawn position,count start form not the center but corner of the map 
		public bool is_cstm_multi;	//is it custom multi code? (always first flag)
		public float m_offset;	//spwan position offset, in one dimentional flat line with no up or down offset
		public int world_type;	//1: NormalMap , 2:Sky Map, 3: NewYork, 10: Alien World, 20 action test
		public int bg_hour;	//set the map hour 0 - 23, if -1 background will be set automatically

		public string fm_file_name;	//flexible map file name, if fm_type != flexible map, then it will be null

		public MapBasicInfoMsg() {}

		/// <summary>
		/// Every int is cast to uint before packing; a packed uint takes fewer bytes when the value
		/// is small and up to five bytes when it is large.
		/// </summary>
		public override void Serialize(NetworkWriter writer) {
			writer.WritePackedUInt32((uint)fld_max);
			writer.WritePackedUInt32((uint)c_max);
			writer.WritePackedUInt32((uint)v_max);
			writer.WritePackedUInt32((uint)c_size);
			writer.Write(is_pos);
			writer.Write(is_cstm_multi);
			writer.Write(m_offset);
			writer.WritePackedUInt32((uint)world_type);
			// For bg_hour = -1 the cast gives 4294967295, which packs into the longest form; the
			// (int) cast in Deserialize turns it back into -1, so the automatic-hour value still
			// arrives.
			writer.WritePackedUInt32((uint)bg_hour);
			// The string goes last, so nothing after it depends on its length being read
			// correctly.
			writer.Write(fm_file_name);
		}

		/// <summary>
		/// Reads back in exactly the order Serialize wrote; moving one line here without moving its
		/// partner there shifts every following field.
		/// </summary>
		public override void Deserialize(NetworkReader reader) {
			fld_max = (int)reader.ReadPackedUInt32();
			c_max = (int)reader.ReadPackedUInt32();
			v_max = (int)reader.ReadPackedUInt32();
			c_size = (int)reader.ReadPackedUInt32();
			is_pos = reader.ReadVector3();
			is_cstm_multi = reader.ReadBoolean();
			m_offset = reader.ReadSingle();
			world_type = (int)reader.ReadPackedUInt32();
			bg_hour = (int)reader.ReadPackedUInt32();
			fm_file_name = reader.ReadString();
		}
	}

	//client to server
	public class RequestChunkMsg : MessageBase
	{
		/// <summary>
		/// Names one chunk: fx and fz pick the field file and chunk_x, chunk_y and chunk_z pick the
		/// chunk inside it; ReplyChunkMsg carries the same five values in the same order, so a
		/// reply names its own chunk.
		/// </summary>
		public int fx;	//field file name
		public int fz;	//field file name
		public int chunk_x;
		public int chunk_y;
		public int chunk_z;
		public bool default_map_exists;

		public RequestChunkMsg() {}

		/// <summary>
		/// Five packed ints followed by one bool; with small coordinates the whole body is only a
		/// few bytes.
		/// </summary>
		public override void Serialize(NetworkWriter writer) {
			writer.WritePackedUInt32((uint)fx);
			writer.WritePackedUInt32((uint)fz);
			writer.WritePackedUInt32((uint)chunk_x);
			writer.WritePackedUInt32((uint)chunk_y);
			writer.WritePackedUInt32((uint)chunk_z);
			writer.Write(default_map_exists);
		}

		public override void Deserialize(NetworkReader reader) {
			fx = (int)reader.ReadPackedUInt32();
			fz = (int)reader.ReadPackedUInt32();
			chunk_x = (int)reader.ReadPackedUInt32();
			chunk_y = (int)reader.ReadPackedUInt32();
			chunk_z = (int)reader.ReadPackedUInt32();
			default_map_exists = reader.ReadBoolean();
		}
	}

	//server to client
	public class ReplyChunkMsg : MessageBase
	{
		/// <summary>
		/// Starts with the same five coordinates as RequestChunkMsg, then the block bytes and the
		/// is_default flag.
		/// </summary>
		public int fx;	//field file name
		public int fz;	//field file name
		public int chunk_x;
		public int chunk_y;
		public int chunk_z;
		/// <summary>
		/// Written with WriteBytesFull, which puts a length before the bytes, and read with
		/// ReadBytesAndSize, which takes that length back first; the two calls must stay paired or
		/// is_default after them is read from the wrong place.
		/// </summary>
		public byte[] blocks;
		public bool is_default;	//if is_default is true, blocks is default chunk file

		public ReplyChunkMsg() {}

		public override void Serialize(NetworkWriter writer) {
			writer.WritePackedUInt32((uint)fx);
			writer.WritePackedUInt32((uint)fz);
			writer.WritePackedUInt32((uint)chunk_x);
			writer.WritePackedUInt32((uint)chunk_y);
			writer.WritePackedUInt32((uint)chunk_z);
			writer.WriteBytesFull(blocks);
			// is_default comes after the variable-length blocks, so it is read only once the
			// length prefix has been used to skip past the bytes.
			writer.Write(is_default);
		}

		public override void Deserialize(NetworkReader reader) {
			fx = (int)reader.ReadPackedUInt32();
			fz = (int)reader.ReadPackedUInt32();
			chunk_x = (int)reader.ReadPackedUInt32();
			chunk_y = (int)reader.ReadPackedUInt32();
			chunk_z = (int)reader.ReadPackedUInt32();
			blocks = reader.ReadBytesAndSize();
			is_default = reader.ReadBoolean();
		}
	}

	/// <summary>
	/// Damage at a world point: one float amount and one Vector3 position, 4 + 12 = 16 bytes of
	/// body, with no field naming who dealt it.
	/// </summary>
	public class ChunkDamageMsg : MessageBase
	{
		public float dmg;
		public Vector3 pos;

		public ChunkDamageMsg() {}

		public override void Serialize(NetworkWriter writer) {
			writer.Write(dmg);
			writer.Write(pos);
		}

		public override void Deserialize(NetworkReader reader) {
			dmg = reader.ReadSingle();
			pos = reader.ReadVector3();
		}
	}

	#endregion
	
	#region worm sync

	/// <summary>
	/// One player's full record in fifteen fields: the name string, three packed ints, the
	/// NetworkInstanceId, the health float, then nine packed ints ending with team_id.
	/// </summary>
	public class FirstSyncPlayerListMsg : MessageBase
	{
		public string playerName;
		public int pve_level;	//for half night level, etc.
		public int pvp_level;	//for strength level, etc.
		public int networkPlayer;
		public NetworkInstanceId player_view_id;
		public float health;
		public int kills;
		public int zombie_kills;
		public int kills_max;
		public int kills_sum;
		public int deaths;
		public int score;
		public int kill_assist_score;
		public int other_score;
		public int team_id;
		
		public FirstSyncPlayerListMsg() {}
		
		/// <summary>
		/// A field added to this class has to go into Serialize and Deserialize at the same
		/// position, and every sender and receiver needs the new layout at the same time.
		/// </summary>
		public override void Serialize(NetworkWriter writer) {
			writer.Write(playerName);
			writer.WritePackedUInt32((uint)pve_level);
			writer.WritePackedUInt32((uint)pvp_level);
			writer.WritePackedUInt32((uint)networkPlayer);
			// player_view_id uses the NetworkInstanceId overload and is read back with
			// ReadNetworkId, not as a plain packed int.
			writer.Write(player_view_id);
			writer.Write(health);
			writer.WritePackedUInt32((uint)kills);
			writer.WritePackedUInt32((uint)zombie_kills);
			writer.WritePackedUInt32((uint)kills_max);
			writer.WritePackedUInt32((uint)kills_sum);
			writer.WritePackedUInt32((uint)deaths);
			writer.WritePackedUInt32((uint)score);
			writer.WritePackedUInt32((uint)kill_assist_score);
			writer.WritePackedUInt32((uint)other_score);
			writer.WritePackedUInt32((uint)team_id);
		}

		/// <summary>
		/// health is the only float among the counters; reading it with ReadPackedUInt32 instead of
		/// ReadSingle would shift all nine counters after it.
		/// </summary>
		public override void Deserialize(NetworkReader reader)	{
			playerName = reader.ReadString();
			pve_level = (int)reader.ReadPackedUInt32();
			pvp_level = (int)reader.ReadPackedUInt32();
			networkPlayer = (int)reader.ReadPackedUInt32();
			player_view_id = reader.ReadNetworkId();
			health = reader.ReadSingle();
			kills = (int)reader.ReadPackedUInt32();
			zombie_kills = (int)reader.ReadPackedUInt32();
			kills_max = (int)reader.ReadPackedUInt32();
			kills_sum = (int)reader.ReadPackedUInt32();
			deaths = (int)reader.ReadPackedUInt32();
			score = (int)reader.ReadPackedUInt32();
			kill_assist_score = (int)reader.ReadPackedUInt32();
			other_score = (int)reader.ReadPackedUInt32();
			team_id = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Holds the same name, pve_level and pvp_level as PlayerInfoChangedMsg but in a different
	/// order: here the name comes first and connectionId fourth, there connectionId comes first, so
	/// neither body can be read with the other's Deserialize.
	/// </summary>
	public class TellOurNameMsg : MessageBase
	{
		public string playerName;
		public int pve_level;
		public int pvp_level;
		public int connectionId;
		public bool is_self;

		public TellOurNameMsg() {}
		
		/// <summary>
		/// Order on the wire: name string, pve_level, pvp_level, connectionId, then the is_self
		/// bool.
		/// </summary>
		public override void Serialize(NetworkWriter writer) {
			writer.Write(playerName);
			writer.WritePackedUInt32((uint)pve_level);
			writer.WritePackedUInt32((uint)pvp_level);
			writer.WritePackedUInt32((uint)connectionId);
			writer.Write(is_self);
		}
		
		public override void Deserialize(NetworkReader reader) {
			playerName = reader.ReadString();
			pve_level = (int)reader.ReadPackedUInt32();
			pvp_level = (int)reader.ReadPackedUInt32();
			connectionId = (int)reader.ReadPackedUInt32();
			is_self = reader.ReadBoolean();
		}
	}

	//在connectionToClient毎にinfoの変更を知らせる
	//pvpのみ
	public class PlayerInfoChangedMsg : MessageBase
	{
		/// <summary>
		/// connectionId is written first, ahead of the name string.
		/// </summary>
		public int connectionId;
		public string playerName;
		public int pve_level;
		public int pvp_level;

		public PlayerInfoChangedMsg() {}
		
		public override void Serialize(NetworkWriter writer) {
			writer.WritePackedUInt32((uint)connectionId);
			writer.Write(playerName);
			writer.WritePackedUInt32((uint)pve_level);
			writer.WritePackedUInt32((uint)pvp_level);
		}
		
		public override void Deserialize(NetworkReader reader) {
			connectionId = (int)reader.ReadPackedUInt32();
			playerName = reader.ReadString();
			pve_level = (int)reader.ReadPackedUInt32();
			pvp_level = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Four packed ints in the order killed_p, killer_p, score, weapon_id; killed_p and killer_p
	/// have the same type, so swapping them in one method would go unnoticed while still delivering
	/// the wrong players.
	/// </summary>
	public class KilledByMsg : MessageBase
	{
		public int killed_p;
		public int killer_p;
		public int score;
		public int weapon_id;

		public KilledByMsg() {}

		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)killed_p);
			writer.WritePackedUInt32((uint)killer_p);
			writer.WritePackedUInt32((uint)score);
			writer.WritePackedUInt32((uint)weapon_id);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			killed_p = (int)reader.ReadPackedUInt32();
			killer_p = (int)reader.ReadPackedUInt32();
			score = (int)reader.ReadPackedUInt32();
			weapon_id = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Five packed ints, with networkPlayer first and level last; the field is spelled destoy_point
	/// here, while GameOverMsg uses destroy_point.
	/// </summary>
	public class DestroyPointMsg : MessageBase
	{
		public int networkPlayer;
		public int destoy_point;
		public int weapon_id;
		public int zombie_type;
		public int level;
		
		public DestroyPointMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.WritePackedUInt32((uint)destoy_point);
			writer.WritePackedUInt32((uint)weapon_id);
			writer.WritePackedUInt32((uint)zombie_type);
			writer.WritePackedUInt32((uint)level);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
			destoy_point = (int)reader.ReadPackedUInt32();
			weapon_id = (int)reader.ReadPackedUInt32();
			zombie_type = (int)reader.ReadPackedUInt32();
			level = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Two floats, a fixed 8-byte body whatever the times are.
	/// </summary>
	public class SyncTimeMsg : MessageBase
	{
		public float ready_time;
		public float round_time;

		public SyncTimeMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(ready_time);
			writer.Write(round_time);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			ready_time = reader.ReadSingle();
			round_time = reader.ReadSingle();
		}
	}

	/// <summary>
	/// One packed networkPlayer int; FlexiMineDaedMtg, FlexiMineClientRespawnMtg,
	/// FlexiMineClientRemoveMtg, MapSyncCompletedMsg and RequestPlayerListMsg have this identical
	/// layout, so only the id sent with the bytes tells them apart.
	/// </summary>
	public class RevReadyMsg : MessageBase
	{
		public int networkPlayer;
		
		public RevReadyMsg() {}

		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// game_over_mes is an int code, not text; which value means what is decided by the code that
	/// handles it.
	/// </summary>
	public class GameOverMsg : MessageBase
	{
		public int destroy_point;
		public int game_over_mes;

		public GameOverMsg() {}

		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)destroy_point);
			writer.WritePackedUInt32((uint)game_over_mes);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			destroy_point = (int)reader.ReadPackedUInt32();
			game_over_mes = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same one-int layout as RevReadyMsg.
	/// </summary>
	public class FlexiMineDaedMtg : MessageBase
	{
		public int networkPlayer;

		public FlexiMineDaedMtg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// A single packed int; a ticket count of 0 or any small positive value takes the shortest
	/// encoding, while a negative one takes the longest but still comes back unchanged.
	/// </summary>
	public class FlexiMineChgTicketMtg : MessageBase
	{
		public int ticket;

		public FlexiMineChgTicketMtg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)ticket);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			ticket = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same one-int layout as RevReadyMsg.
	/// </summary>
	public class FlexiMineClientRespawnMtg : MessageBase
	{
		public int networkPlayer;
		
		public FlexiMineClientRespawnMtg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// A single Vector3, a fixed 12-byte body.
	/// </summary>
	public class FlexiMineRpcRespawnMtg : MessageBase
	{
		public Vector3 spawn_pos;

		public FlexiMineRpcRespawnMtg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(spawn_pos);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			spawn_pos = reader.ReadVector3();
		}
	}

	/// <summary>
	/// One float, 4 bytes.
	/// </summary>
	public class ShowReadyTimesMtg : MessageBase
	{
		public float ready_time;

		public ShowReadyTimesMtg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(ready_time);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			ready_time = reader.ReadSingle();
		}
	}

	/// <summary>
	/// The message string is written first and the two packed ints after it, so the ints are read
	/// only after the string's length has been consumed.
	/// </summary>
	public class ChatMesMsg : MessageBase
	{
		public string message;
		public int networkPlayer;
		public int team_id;

		public ChatMesMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(message);
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.WritePackedUInt32((uint)team_id);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			message = reader.ReadString();
			networkPlayer = (int)reader.ReadPackedUInt32();
			team_id = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Two Vector3 values, a fixed 24-byte body: start then end, which are the same type and would
	/// silently trade places if the order in one method changed.
	/// </summary>
	public class DrawBulletLineMsg : MessageBase
	{
		public Vector3 start_pos;
		public Vector3 end_pos;
		
		public DrawBulletLineMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(start_pos);
			writer.Write(end_pos);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			start_pos = reader.ReadVector3();
			end_pos = reader.ReadVector3();
		}
	}

	/// <summary>
	/// Mixed layout: Vector3 position, attack_power float, then stock_ammo and networkPlayer as
	/// packed ints.
	/// </summary>
	public class PutSentryGunMsg : MessageBase
	{
		public Vector3 pos;
		public float attack_power;
		public int stock_ammo;
		public int networkPlayer;

		public PutSentryGunMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(pos);
			writer.Write(attack_power);
			writer.WritePackedUInt32((uint)stock_ammo);
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			pos = reader.ReadVector3();
			attack_power = reader.ReadSingle();
			stock_ammo = (int)reader.ReadPackedUInt32();
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same one-int layout as RevReadyMsg.
	/// </summary>
	public class FlexiMineClientRemoveMtg : MessageBase
	{
		public int networkPlayer;
		
		public FlexiMineClientRemoveMtg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Fixed part is 12 bytes of position, 16 of rotation and two 4-byte floats, 36 bytes in all,
	/// plus three packed ints for weapon_id, networkPlayer and team_id interleaved between them.
	/// </summary>
	public class RocketSpawnMsg : MessageBase
	{
		public Vector3 pos;
		public Quaternion rot;
		public int weapon_id;
		public float damage;
		public int networkPlayer;
		public float spread;
		public int team_id;

		public RocketSpawnMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(pos);
			writer.Write(rot);
			writer.WritePackedUInt32((uint)weapon_id);
			writer.Write(damage);
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.Write(spread);
			writer.WritePackedUInt32((uint)team_id);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			pos = reader.ReadVector3();
			rot = reader.ReadQuaternion();
			weapon_id = (int)reader.ReadPackedUInt32();
			damage = reader.ReadSingle();
			networkPlayer = (int)reader.ReadPackedUInt32();
			spread = reader.ReadSingle();
			team_id = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// team_id comes before networkPlayer here, the reverse of most other bodies in this file that
	/// carry both.
	/// </summary>
	public class SetPlayerTeamMsg : MessageBase
	{
		public int team_id;
		public int networkPlayer;
		
		public SetPlayerTeamMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)team_id);
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			team_id = (int)reader.ReadPackedUInt32();
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Declares no fields and no overrides, so nothing but the message id marks the event.
	/// </summary>
	public class UnlockMoveMsg : MessageBase
	{
		public UnlockMoveMsg() {}
	}
	
	/// <summary>
	/// Declares no fields and no overrides; the id alone carries the event.
	/// </summary>
	public class ResetAllPlayersMsg : MessageBase
	{
		public ResetAllPlayersMsg() {}
	}
	
	/// <summary>
	/// Declares no fields and no overrides; the id alone carries the event.
	/// </summary>
	public class StartPvpCountdownMsg : MessageBase
	{
		public StartPvpCountdownMsg() {}
	}

	/// <summary>
	/// Two one-byte bools and then the ready_time float.
	/// </summary>
	public class SyncGameStatsMsg : MessageBase
	{
		public bool is_lock_move;
		public bool is_pvp_countdown_started;
		public float ready_time;

		public SyncGameStatsMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(is_lock_move);
			writer.Write(is_pvp_countdown_started);
			writer.Write(ready_time);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			is_lock_move = reader.ReadBoolean();
			is_pvp_countdown_started = reader.ReadBoolean();
			ready_time = reader.ReadSingle();
		}
	}

	/// <summary>
	/// Four packed ints: block, then x, y, z; a coordinate of 5 packs into the shortest form, while
	/// -1 packs into the longest and still comes back as -1 after the int cast.
	/// </summary>
	public class ChunkSetBlockMsg : MessageBase
	{
		public int block;
		public int x;
		public int y;
		public int z;

		public ChunkSetBlockMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)block);
			writer.WritePackedUInt32((uint)x);
			writer.WritePackedUInt32((uint)y);
			writer.WritePackedUInt32((uint)z);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			block = (int)reader.ReadPackedUInt32();
			x = (int)reader.ReadPackedUInt32();
			y = (int)reader.ReadPackedUInt32();
			z = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// networkPlayer goes first as a packed int, then the NetworkInstanceId.
	/// </summary>
	public class SyncPlayerViewIdMsg : MessageBase
	{
		public int networkPlayer;
		public NetworkInstanceId player_view_id;
		public SyncPlayerViewIdMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.Write(player_view_id);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
			player_view_id = reader.ReadNetworkId();
		}
	}

	/// <summary>
	/// effect_index comes first, then a 12-byte position and a 16-byte rotation.
	/// </summary>
	public class CommonEffectMsg : MessageBase
	{
		public int effect_index;
		public Vector3 pos;
		public Quaternion rot;

		public CommonEffectMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)effect_index);
			writer.Write(pos);
			writer.Write(rot);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			effect_index = (int)reader.ReadPackedUInt32();
			pos = reader.ReadVector3();
			rot = reader.ReadQuaternion();
		}
	}

	/// <summary>
	/// type comes first as a packed int, then the position.
	/// </summary>
	public class SpawnTitanMsg : MessageBase
	{
		public int type;
		public Vector3 pos;
		
		public SpawnTitanMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)type);
			writer.Write(pos);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			type = (int)reader.ReadPackedUInt32();
			pos = reader.ReadVector3();
		}
	}

	/// <summary>
	/// Carries only the NetworkInstanceId of the object whose blocks are asked for;
	/// ReplyBlockObjMsg starts with the same id.
	/// </summary>
	public class RequestBlockObjMsg : MessageBase
	{
		public NetworkInstanceId netId;

		public RequestBlockObjMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(netId);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
		}
	}

	/// <summary>
	/// Order: netId, size, offset_pos, then the length-prefixed block bytes, which are last so no
	/// field has to be found after the variable part.
	/// </summary>
	public class ReplyBlockObjMsg : MessageBase
	{
		public NetworkInstanceId netId;
		public int size;	//in one dimension
		public Vector3 offset_pos;
		public byte[] blocks;

		public ReplyBlockObjMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(netId);
			writer.WritePackedUInt32((uint)size);
			writer.Write(offset_pos);
			// Paired with ReadBytesAndSize below; both sides must use the length-prefixed forms.
			writer.WriteBytesFull(blocks);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
			size = (int)reader.ReadPackedUInt32();
			offset_pos = reader.ReadVector3();
			blocks = reader.ReadBytesAndSize();
		}
	}

	/// <summary>
	/// Changes one block inside the object named by netId: the position Vector3 and then the block
	/// value as a packed int.
	/// </summary>
	public class ChangeBlockObjMsg : MessageBase
	{
		public NetworkInstanceId netId;
		public Vector3 pos;
		public int block;

		public ChangeBlockObjMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(netId);
			writer.Write(pos);
			writer.WritePackedUInt32((uint)block);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
			pos = reader.ReadVector3();
			block = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Fourteen fields in order: two strings, two packed ints, the mission_time float, three packed
	/// ints, the current_passed_time float, then five packed ints; the strings lead, so every later
	/// field depends on their lengths being read first.
	/// </summary>
	public class InGameMissionMsg : MessageBase
	{
		public string mission_cd;
		public string name;
		public int type;
		public int stats;
		public float mission_time;
		public int required_destructions;
		public int reward;
		public int current_destructions;
		public float current_passed_time;
		public int current_mission_num;
		public int mission_length;
		public int object_type;
		public int object_index;
		public int ope_type;

		public InGameMissionMsg() {}

		/// <summary>
		/// mission_time and current_passed_time are the only floats; each sits at a fixed position
		/// among the ints and must be read with ReadSingle at that same position.
		/// </summary>
		public override void Serialize(NetworkWriter writer) {
			writer.Write(mission_cd);
			writer.Write(name);
			writer.WritePackedUInt32((uint)type);
			writer.WritePackedUInt32((uint)stats);
			writer.Write(mission_time);
			writer.WritePackedUInt32((uint)required_destructions);
			writer.WritePackedUInt32((uint)reward);
			writer.WritePackedUInt32((uint)current_destructions);
			writer.Write(current_passed_time);
			writer.WritePackedUInt32((uint)current_mission_num);
			writer.WritePackedUInt32((uint)mission_length);
			writer.WritePackedUInt32((uint)object_type);
			writer.WritePackedUInt32((uint)object_index);
			writer.WritePackedUInt32((uint)ope_type);
		}

		public override void Deserialize(NetworkReader reader) {
			mission_cd = reader.ReadString();
			name = reader.ReadString();
			type = (int)reader.ReadPackedUInt32();
			stats = (int)reader.ReadPackedUInt32();
			mission_time = reader.ReadSingle();
			required_destructions = (int)reader.ReadPackedUInt32();
			reward = (int)reader.ReadPackedUInt32();
			current_destructions = (int)reader.ReadPackedUInt32();
			current_passed_time = reader.ReadSingle();
			current_mission_num = (int)reader.ReadPackedUInt32();
			mission_length = (int)reader.ReadPackedUInt32();
			object_type = (int)reader.ReadPackedUInt32();
			object_index = (int)reader.ReadPackedUInt32();
			ope_type = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Carries just the current_destructions value, which InGameMissionMsg also holds under the
	/// same name.
	/// </summary>
	public class CurrentDestructionsMsg : MessageBase
	{
		public int current_destructions;
		
		public CurrentDestructionsMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)current_destructions);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			current_destructions = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Carries just the current_passed_time float, which InGameMissionMsg also holds under the same
	/// name.
	/// </summary>
	public class CurrentMissionTimeMsg : MessageBase
	{
		public float current_passed_time;
		
		public CurrentMissionTimeMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(current_passed_time);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			current_passed_time = reader.ReadSingle();
		}
	}

	/// <summary>
	/// Declares no fields and no overrides; the id alone carries the event.
	/// </summary>
	public class CurrentMissionAchievedMsg : MessageBase
	{
		public CurrentMissionAchievedMsg() {}
	}

	/// <summary>
	/// Order: target netId, damage float, then networkPlayer, weapon_id and team_id as packed ints.
	/// </summary>
	public class BlockVehicleDamageMsg : MessageBase
	{
		public NetworkInstanceId netId;
		public float damage;
		public int networkPlayer;
		public int weapon_id;
		public int team_id;

		public BlockVehicleDamageMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(netId);
			writer.Write(damage);
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.WritePackedUInt32((uint)weapon_id);
			writer.WritePackedUInt32((uint)team_id);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
			damage = reader.ReadSingle();
			networkPlayer = (int)reader.ReadPackedUInt32();
			weapon_id = (int)reader.ReadPackedUInt32();
			team_id = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same one-int layout as RevReadyMsg.
	/// </summary>
	public class MapSyncCompletedMsg : MessageBase
	{
		public int networkPlayer;
		
		public MapSyncCompletedMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Only the vehicle's NetworkInstanceId.
	/// </summary>
	public class RequestSyncRidersMsg : MessageBase
	{
		public NetworkInstanceId netId;
		
		public RequestSyncRidersMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(netId);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
		}
	}

	/// <summary>
	/// Carries two NetworkInstanceId values, vehicle_netId first and netId third; they are the same
	/// type, so swapping their lines in one method would give each the other's id without any read
	/// error.
	/// </summary>
	public class SendRiderInfoMsg : MessageBase
	{
		public NetworkInstanceId vehicle_netId;
		public int seat_index;
		public NetworkInstanceId netId;
		public int networkPlayer;
		
		public SendRiderInfoMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(vehicle_netId);
			writer.WritePackedUInt32((uint)seat_index);
			writer.Write(netId);
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			vehicle_netId = reader.ReadNetworkId();
			seat_index = (int)reader.ReadPackedUInt32();
			netId = reader.ReadNetworkId();
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same leading vehicle_netId and seat_index as ReplyChangeSeatMsg, plus networkPlayer at the
	/// end.
	/// </summary>
	public class RequestChangeSeatMsg : MessageBase
	{
		public NetworkInstanceId vehicle_netId;
		public int seat_index;
		public int networkPlayer;
		
		public RequestChangeSeatMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(vehicle_netId);
			writer.WritePackedUInt32((uint)seat_index);
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			vehicle_netId = reader.ReadNetworkId();
			seat_index = (int)reader.ReadPackedUInt32();
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Ends after vehicle_netId and seat_index; there is no networkPlayer field in this reply.
	/// </summary>
	public class ReplyChangeSeatMsg : MessageBase
	{
		public NetworkInstanceId vehicle_netId;
		public int seat_index;
		
		public ReplyChangeSeatMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(vehicle_netId);
			writer.WritePackedUInt32((uint)seat_index);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			vehicle_netId = reader.ReadNetworkId();
			seat_index = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Three packed ints; WinLoseScoreMsg has the same three-int layout with winner_team in place
	/// of all_team_score.
	/// </summary>
	public class TeamScoreMsg : MessageBase
	{
		public int all_team_score;
		public int a_team_score;
		public int b_team_score;

		public TeamScoreMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)all_team_score);
			writer.WritePackedUInt32((uint)a_team_score);
			writer.WritePackedUInt32((uint)b_team_score);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			all_team_score = (int)reader.ReadPackedUInt32();
			a_team_score = (int)reader.ReadPackedUInt32();
			b_team_score = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// The string, a float, then three bools; the bools are the same type, so their order in
	/// Serialize and Deserialize must match exactly.
	/// </summary>
	public class GeneralMessageMsg : MessageBase
	{
		public string message;
		public float fade_time;
		public bool is_type_writer;
		public bool is_flickering;
		public bool is_spawn_effect;

		public GeneralMessageMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.Write(message);
			writer.Write(fade_time);
			writer.Write(is_type_writer);
			writer.Write(is_flickering);
			writer.Write(is_spawn_effect);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			message = reader.ReadString();
			fade_time = reader.ReadSingle();
			is_type_writer = reader.ReadBoolean();
			is_flickering = reader.ReadBoolean();
			is_spawn_effect = reader.ReadBoolean();
		}
	}

	/// <summary>
	/// Two packed ints, current_cnt then min_cnt.
	/// </summary>
	public class PvpPlayersCntMsg : MessageBase
	{
		public int current_cnt;
		public int min_cnt;

		public PvpPlayersCntMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)current_cnt);
			writer.WritePackedUInt32((uint)min_cnt);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			current_cnt = (int)reader.ReadPackedUInt32();
			min_cnt = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same one-int layout as RevReadyMsg.
	/// </summary>
	public class RequestPlayerListMsg : MessageBase
	{
		public int networkPlayer;
		public RequestPlayerListMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Two packed ints, networkPlayer then assist_score; OtherScoreMsg has the same layout with
	/// other_score as its second value.
	/// </summary>
	public class KillAssistMsg : MessageBase
	{
		public int networkPlayer;
		public int assist_score;
		
		public KillAssistMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.WritePackedUInt32((uint)assist_score);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
			assist_score = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Same two-int layout as KillAssistMsg.
	/// </summary>
	public class OtherScoreMsg : MessageBase
	{
		public int networkPlayer;
		public int other_score;
		
		public OtherScoreMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)networkPlayer);
			writer.WritePackedUInt32((uint)other_score);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			networkPlayer = (int)reader.ReadPackedUInt32();
			other_score = (int)reader.ReadPackedUInt32();
		}
	}

	/// <summary>
	/// Three packed ints, winner_team then the two team scores.
	/// </summary>
	public class WinLoseScoreMsg : MessageBase
	{
		public int winner_team;
		public int a_team_score;
		public int b_team_score;
		
		public WinLoseScoreMsg() {}
		
		public override void Serialize (NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)winner_team);
			writer.WritePackedUInt32((uint)a_team_score);
			writer.WritePackedUInt32((uint)b_team_score);
		}
		
		public override void Deserialize (NetworkReader reader)
		{
			winner_team = (int)reader.ReadPackedUInt32();
			a_team_score = (int)reader.ReadPackedUInt32();
			b_team_score = (int)reader.ReadPackedUInt32();
		}
	}
	#endregion
}
