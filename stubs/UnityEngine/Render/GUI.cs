// Stand-in of the Unity engine: UnityEngine.GUI and GUISkin (immediate-mode GUI that draws nothing; the host presses
// buttons by their text).
namespace UnityEngine
{
	public static class GUI
	{
		// The text of the button the host pressed (Host.PressGuiButton), until the OnGUI pass of the frame ends.
		internal static string s_Pressed;

		// Nothing is drawn: a button is clicked when the host pressed one of its text; it answers true once.
		public static bool Button(Rect position, string text)
		{
			if (s_Pressed == null || s_Pressed != text) return false;
			s_Pressed = null;
			return true;
		}
	}

	public sealed class GUISkin : Object
	{
	}
}
