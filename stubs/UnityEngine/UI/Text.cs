// Stand-in of the Unity engine: UnityEngine.UI.Text (keeps its text and font size, draws nothing; not the engine).
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		string m_Text = string.Empty;
		int m_FontSize = 14;

		// Like Unity's, the text is never null: null is kept as an empty string.
		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}
	}
}
