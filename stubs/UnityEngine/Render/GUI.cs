// Stand-in of the Unity engine: UnityEngine.GUI and GUISkin (immediate-mode GUI that draws nothing).
namespace UnityEngine
{
	public static class GUI
	{
		// Nothing is drawn, so the button is never clicked.
		public static bool Button(Rect position, string text) { return false; }
	}

	public sealed class GUISkin : Object
	{
	}
}
