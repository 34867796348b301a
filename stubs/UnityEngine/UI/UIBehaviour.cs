// Stand-in of the Unity engine: UnityEngine.EventSystems.UIBehaviour, the base of the UI components (plain, not the engine).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
