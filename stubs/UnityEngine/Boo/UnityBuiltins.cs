// Stand-in of the UnityScript library that Unity ships (UnityScript.Lang.UnityBuiltins: UnityScript's global functions). Not the library.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value); }
	}
}
