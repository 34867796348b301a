// The game's NpcController: marks an NPC (tagged "npc"); holding the ride key in front of it opens the item shop (vp_FPSPlayer.manage_riding_process).
using UnityEngine;

public class NpcController : MonoBehaviour {
}
