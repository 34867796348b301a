// Stand-in of the Unity engine: UnityEngine.Canvas and UnityEngine.CanvasGroup (keep their state, draw nothing; not the engine).
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}

	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = value; }
		}
	}
}
