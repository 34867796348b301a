// Stand-in of the Unity engine: UnityEngine.UI.Graphic and MaskableGraphic (keep their colour, draw nothing; not the engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
