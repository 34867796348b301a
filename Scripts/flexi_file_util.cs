// The game's flexi_file_util: small file helpers for maps, plans and their screenshots.
using System.IO;

public static class flexi_file_util {

	/// <summary>
	/// The file's bytes; null when there is no such file.
	/// </summary>
	public static byte[] LoadBytes(string p_path) {
		if (!File.Exists(p_path)) {
			return null;
		}

		return File.ReadAllBytes(p_path);
	}

	/// <summary>
	/// The name of the first file in the folder with that extension (e.g. ".fhd"), or "" when there
	/// is none or no such folder.
	/// </summary>
	public static string get_ext_file_in_dir(string p_dir, string p_ext) {
		if (!Directory.Exists(p_dir)) {
			return "";
		}

		string[] files = Directory.GetFiles(p_dir);
		System.Array.Sort(files, System.StringComparer.Ordinal);
		foreach (string file in files) {
			if (Path.GetExtension(file) == p_ext) {
				return Path.GetFileName(file);
			}
		}

		return "";
	}
}
