// The game's MyHostData: one room of the server list, read from the matchmaker's match. A match is named
// "<comment><title>", the comment being FlexiMultiPlayerUtil.get_server_comment(): "dedicated#map#mode#has_password@".
using UnityEngine.Networking.Match;

public class MyHostData
{
	public MatchInfoSnapshot realHostData;
	public string title;
	// -1: a custom map
	public int map_index = -1;
	public int game_mode;
	public bool isDedicated;
	// the server's version: 1 (this one) for a name with the comment, 0 (older) without
	public int multi_version;

	/// <summary>
	/// A name with no comment is all title, a custom map of an older version.
	/// </summary>
	public MyHostData(MatchInfoSnapshot p_match)
	{
		realHostData = p_match;
		title = p_match.name;
		int at = p_match.name.IndexOf('@');
		if (at < 0) {
			return;
		}
		title = p_match.name.Substring(at + 1);
		multi_version = 1;
		string[] fields = p_match.name.Substring(0, at).Split('#');
		int value;
		if (fields.Length > 0) {
			isDedicated = fields[0] == "1";
		}
		if (fields.Length > 1 && int.TryParse(fields[1], out value)) {
			map_index = value;
		}
		if (fields.Length > 2 && int.TryParse(fields[2], out value)) {
			game_mode = value;
		}
	}
}
