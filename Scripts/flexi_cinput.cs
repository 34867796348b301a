/*
 * Sets up cInput bindings for the current platform when the component starts, and resets the
 * stored inputs once on first run. Start clears the static input_iko flag, launches
 * set_init_bindings as a separate coroutine, and waits a frame. If the PlayerPrefs key input_iko11
 * is still 0, it waits another frame, calls cInput.ResetInputs2, waits again, and stores 1 so
 * later launches skip the reset. set_init_bindings picks one of three binding sets by
 * Application.platform: keyboard and mouse for any platform that is neither iPhone nor Android,
 * joystick axes and buttons for Android, and a different joystick button layout for iPhone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class flexi_cinput : MonoBehaviour
{
	[NonSerialized]
	public static bool input_iko;

	public flexi_cinput()
	{
	}

	static flexi_cinput()
	{
	}

	public virtual IEnumerator Start()
	{
		input_iko = false;
		UnityEngine.Debug.Log("flexi cinput");
		// Started rather than awaited, so Start goes on without waiting for it; on iPhone the
		// bindings are applied a frame later than elsewhere.
		StartCoroutine(set_init_bindings());
		yield return null;
		// GetInt returns the default 0 when the key was never saved, so the reset below runs on a
		// fresh install or after preferences are cleared.
		if (PlayerPrefs.GetInt("input_iko11", 0) == 0)
		{
			yield return null;
			cInput.ResetInputs2();
			yield return null;
			PlayerPrefs.SetInt("input_iko11", 1);
		}
	}

	public virtual IEnumerator set_init_bindings()
	{
		// Covers every platform except iPhone and Android, editor and standalone builds included.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{
			cInput.SetKey("Pause", "E");
			cInput.SetKey("Forward", "W");
			cInput.SetKey("Back", "S");
			cInput.SetKey("Left", "A");
			cInput.SetKey("Right", "D");
			cInput.SetKey("Jump", Keys.Space);
			cInput.SetKey("Crouch", "C", string.Empty);
			cInput.SetKey("Shoot", "Mouse0");
			cInput.SetKey("Zoom", "Mouse1");
			cInput.SetKey("Reload", "R");
			cInput.SetKey("NextSlot", "Mouse Wheel Down");
			cInput.SetKey("PreviousSlot", "Mouse Wheel Up");
			// Each look direction is one half of a joystick axis with an empty second binding; the
			// SetAxis calls below pair the halves into signed axes.
			cInput.SetKey("LookU", Keys.Joy1Axis5Negative, string.Empty);
			cInput.SetKey("LookD", Keys.Joy1Axis5Positive, string.Empty);
			cInput.SetKey("LookL", Keys.Joy1Axis4Negative, string.Empty);
			cInput.SetKey("LookR", Keys.Joy1Axis4Positive, string.Empty);
			// The negative action comes first and the positive second, so LookH rises toward LookR
			// and LookV toward LookU.
			cInput.SetAxis("LookH", "LookL", "LookR");
			cInput.SetAxis("LookV", "LookD", "LookU");
			cInput.ForbidKey("Quote");
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			UnityEngine.Debug.Log("flexi cinput android");
			cInput.SetKey("Pause", Keys.Joystick1Button10);
			cInput.SetKey("Forward", Keys.Joy1Axis2Negative, Keys.Joy1Axis6Negative);
			cInput.SetKey("Back", Keys.Joy1Axis2Positive, Keys.Joy1Axis6Positive);
			cInput.SetKey("Left", Keys.Joy1Axis1Negative, Keys.Joy1Axis5Negative);
			cInput.SetKey("Right", Keys.Joy1Axis1Positive, Keys.Joy1Axis5Positive);
			cInput.SetKey("Jump", Keys.Joystick1Button0, string.Empty);
			cInput.SetKey("Crouch", Keys.Joystick1Button1, string.Empty);
			cInput.SetKey("Shoot", Keys.Joy1Axis8Positive, string.Empty);
			cInput.SetKey("Zoom", Keys.Joy1Axis7Positive, string.Empty);
			cInput.SetKey("Reload", Keys.Joystick1Button4, string.Empty);
			cInput.SetKey("NextSlot", Keys.Joystick1Button3, string.Empty);
			cInput.SetKey("PreviousSlot", Keys.Joystick1Button2, string.Empty);
			cInput.SetKey("LookU", Keys.Joy1Axis4Negative);
			cInput.SetKey("LookD", Keys.Joy1Axis4Positive);
			cInput.SetKey("LookL", Keys.Joy1Axis3Negative);
			cInput.SetKey("LookR", Keys.Joy1Axis3Positive);
			cInput.SetAxis("LookH", "LookL", "LookR");
			cInput.SetAxis("LookV", "LookD", "LookU");
			cInput.ForbidKey("Mouse0");
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Unlike the other two branches, this one waits a frame before binding.
			yield return null;
			UnityEngine.Debug.Log("flexi cinput iPhone");
			cInput.SetKey("Pause", Keys.Joystick1Button0);
			cInput.SetKey("Forward", Keys.Joy1Axis2Negative, Keys.Joystick1Button4);
			cInput.SetKey("Back", Keys.Joy1Axis2Positive, Keys.Joystick1Button6);
			cInput.SetKey("Left", Keys.Joy1Axis1Negative, Keys.Joystick1Button7);
			cInput.SetKey("Right", Keys.Joy1Axis1Positive, Keys.Joystick1Button5);
			cInput.SetKey("Jump", Keys.Joystick1Button14, string.Empty);
			cInput.SetKey("Crouch", Keys.Joystick1Button13, string.Empty);
			cInput.SetKey("Shoot", Keys.Joystick1Button9, Keys.Joystick1Button11);
			cInput.SetKey("Zoom", Keys.Joystick1Button10, string.Empty);
			cInput.SetKey("Reload", Keys.Joystick1Button8, string.Empty);
			cInput.SetKey("NextSlot", Keys.Joystick1Button12, string.Empty);
			cInput.SetKey("PreviousSlot", Keys.Joystick1Button15, string.Empty);
			cInput.SetKey("LookU", Keys.Joy1Axis4Negative);
			cInput.SetKey("LookD", Keys.Joy1Axis4Positive);
			cInput.SetKey("LookL", Keys.Joy1Axis3Negative);
			cInput.SetKey("LookR", Keys.Joy1Axis3Positive);
			cInput.SetAxis("LookH", "LookL", "LookR");
			cInput.SetAxis("LookV", "LookD", "LookU");
			cInput.ForbidKey("Mouse0");
		}
	}

	public virtual void Main()
	{
	}
}
