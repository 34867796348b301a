/*
 * Detects the platform at Awake and, on mobile, clears the flag that forces mobile controls to be
 * hidden.
 */
using UnityEngine;

public class FlexiSystemSetup : MonoBehaviour {

	void Awake () {

        FmStatSharp.check_platform ();

        if (FmStatSharp.isMobile) {
			FmStatSharp.force_hide_mobile_ctrl = false;
		}

	}

}
