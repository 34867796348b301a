// Stand-in of the UFPS package: vp_FPSWeapon (plain stand-in written from the callers, not the package).
// One weapon of the first-person camera: a child of the vp_FPSCamera whose GameObject is the weapon's hand model
// (with its vp_FPSShooter); the camera shows the current one and hides the rest. It keeps the weapon's states
// (vp_Component's SetState, StateEnabled, ResetState).
using UnityEngine;

public class vp_FPSWeapon : vp_Component
{
}
