// The game's KillMes: who killed the local player and with what, for FlexiScoreManager.killed_by.
public class KillMes {

	public int killer;
	public int weapon_id;

	public KillMes(int p_killer, int p_weapon_id) {
		killer = p_killer;
		weapon_id = p_weapon_id;
	}
}
