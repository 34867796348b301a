// The game's FlexiScoreBoard: on the scoreboard (FlexiScoreManager.score_root_obj), answers refresh_score_lines with one EntryResultOverview row per player, ranked by score, under a header per team in team modes.
using System.Collections.Generic;
using UnityEngine;

public class FlexiScoreBoard : MonoBehaviour {

	// the rows' parent
	public GameObject contents;
	// an EntryResultOverview row
	public GameObject entry_prefab;

	// Shown again, the board lists the current scores.
	void OnEnable() {
		// The player list is made by FlexiMineController.Awake.
		if (FPSPlayerNodeFm.playerList == null) {
			return;
		}
		refresh_score_lines();
	}

	public void refresh_score_lines() {
		foreach (Transform row in contents.transform) {
			Destroy(row.gameObject);
		}
		if (FlexiGameMode.is_team_base_pvp_mode()) {
			add_team_lines(1);
			add_team_lines(2);
		} else {
			add_team_lines(-1);
		}
	}

	// A header, then the team's players (everyone for -1) from the best score down.
	void add_team_lines(int p_team_id) {
		add_line(0, null, p_team_id);
		List<FPSPlayerNodeFm> players = FPSPlayerNodeFm.playerList.FindAll(p => p_team_id == -1 || p.team_id == p_team_id);
		players.Sort((a, b) => b.calc_score().CompareTo(a.calc_score()));
		for (int i = 0; i < players.Count; i++) {
			add_line(i + 1, players[i], p_team_id);
		}
	}

	void add_line(int p_place, FPSPlayerNodeFm p_entry, int p_team_id) {
		GameObject row = Instantiate(entry_prefab, contents.transform, false);
		row.GetComponent<EntryResultOverview>().set_info(p_place, p_entry, p_team_id);
	}
}
