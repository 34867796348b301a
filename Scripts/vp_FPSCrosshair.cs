using UnityEngine;

/// <summary>
/// creates a crosshair icon in the center of the screen
/// </summary>
public class vp_FPSCrosshair : MonoBehaviour
{
	/// <summary>
	/// Texture drawn at the screen center; nothing is drawn while it is null.
	/// </summary>
	public Texture m_ImageCrosshair = null;
}
