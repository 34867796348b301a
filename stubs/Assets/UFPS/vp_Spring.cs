// Stand-in of the UFPS package: vp_Spring (plain stand-in written from the callers, not the package).
// A value that eases toward its rest state: vp_FPSCamera's position spring, whose RestState the player and the
// controller set for standing, crouching and sitting as a pilot.
using System;
using UnityEngine;

[Serializable]
public class vp_Spring
{
	public Vector3 RestState = Vector3.zero;
	public Vector3 State = Vector3.zero;
	// the share of the distance to RestState closed in one frame at 60 fps
	public float Stiffness = 0.2f;

	/// <summary>
	/// Moves State toward RestState for one frame; delta is the frame time scaled to 60 fps.
	/// </summary>
	public void Update(float delta)
	{
		State = Vector3.Lerp(State, RestState, Mathf.Clamp01(Stiffness * delta));
	}
}
