// Stand-in of the Unity engine: UnityEngine.UI.ScrollRect (keeps its normalized scroll position; no content to move, not the engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		float m_HorizontalNormalizedPosition;
		float m_VerticalNormalizedPosition;

		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set { m_HorizontalNormalizedPosition = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set { m_VerticalNormalizedPosition = value; }
		}
	}
}
