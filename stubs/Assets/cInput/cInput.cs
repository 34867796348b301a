// Stand-in of the Asset Store package cInput (action names bound to keys, read through UnityEngine.Input). Not the package.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	// action -> its primary and secondary key names (an empty name is no key)
	static readonly Dictionary<string, string[]> bindings = new Dictionary<string, string[]>();
	static readonly Dictionary<string, string[]> defaults = new Dictionary<string, string[]>();
	// axis -> its negative and positive actions
	static readonly Dictionary<string, string[]> axes = new Dictionary<string, string[]>();
	// keys the key menu may not assign
	static readonly HashSet<string> forbiddenKeys = new HashSet<string>();
	static readonly HashSet<string> reportedActions = new HashSet<string>();

	// Axis-like keys (joystick axes, mouse wheel) remember their state of the last frame they were read, to tell down and up.
	static readonly Dictionary<string, bool> axisKeyLast = new Dictionary<string, bool>();
	static readonly Dictionary<string, bool> axisKeyNow = new Dictionary<string, bool>();
	static readonly Dictionary<string, int> axisKeyFrame = new Dictionary<string, int>();
	const float AxisDeadZone = 0.2f;

	public static GUISkin cSkin;
	public static bool showingMenu;

	public static void SetKey(string action, string primary) { SetKey(action, primary, string.Empty); }

	// Sets the action's default keys and binds them.
	public static void SetKey(string action, string primary, string secondary)
	{
		defaults[action] = new string[] { primary ?? string.Empty, secondary ?? string.Empty };
		bindings[action] = new string[] { primary ?? string.Empty, secondary ?? string.Empty };
	}

	public static void SetAxis(string axis, string negativeAction, string positiveAction)
	{
		axes[axis] = new string[] { negativeAction, positiveAction };
	}

	public static void ForbidKey(string key)
	{
		forbiddenKeys.Add(key);
	}

	// Every action back to the keys its SetKey gave.
	public static void ResetInputs2()
	{
		foreach (KeyValuePair<string, string[]> d in defaults)
		{
			bindings[d.Key] = new string[] { d.Value[0], d.Value[1] };
		}
	}

	// The key-binding menu is a GUI window, which this stand-in does not draw; the flag is kept.
	public static void ShowMenu(bool show)
	{
		showingMenu = show;
	}

	public static bool GetKey(string action) { return Check(action, 0); }
	public static bool GetKeyDown(string action) { return Check(action, 1); }
	public static bool GetKeyUp(string action) { return Check(action, 2); }

	// mode 0 held, 1 went down this frame, 2 went up this frame
	static bool Check(string action, int mode)
	{
		string[] keys;
		if (!bindings.TryGetValue(action, out keys))
		{
			if (reportedActions.Add(action)) Debug.LogError("cInput: no input named " + action);
			return false;
		}
		return CheckKey(keys[0], mode) || CheckKey(keys[1], mode);
	}

	static bool CheckKey(string key, int mode)
	{
		if (string.IsNullOrEmpty(key)) return false;
		// Key names are KeyCode names: "W", "Space", "LeftShift", "Mouse0" ...
		KeyCode code;
		if (Enum.TryParse<KeyCode>(key, out code))
		{
			if (mode == 0) return Input.GetKey(code);
			if (mode == 1) return Input.GetKeyDown(code);
			return Input.GetKeyUp(code);
		}
		string axisName;
		float sign;
		if (!AxisOfKey(key, out axisName, out sign)) return false;
		int frame = Time.frameCount;
		int seen;
		if (!axisKeyFrame.TryGetValue(key, out seen) || seen != frame)
		{
			bool now;
			axisKeyLast[key] = axisKeyNow.TryGetValue(key, out now) && now;
			axisKeyNow[key] = Input.GetAxis(axisName) * sign > AxisDeadZone;
			axisKeyFrame[key] = frame;
		}
		bool held = axisKeyNow[key];
		bool before = axisKeyLast[key];
		if (mode == 0) return held;
		if (mode == 1) return held && !before;
		return !held && before;
	}

	// "Mouse Wheel Up"/"Mouse Wheel Down" read the axis "Mouse ScrollWheel"; "Joy1 Axis 5-" reads the axis "Joy1 Axis 5" below zero.
	static bool AxisOfKey(string key, out string axisName, out float sign)
	{
		axisName = null;
		sign = 0f;
		if (key == "Mouse Wheel Up") { axisName = "Mouse ScrollWheel"; sign = 1f; return true; }
		if (key == "Mouse Wheel Down") { axisName = "Mouse ScrollWheel"; sign = -1f; return true; }
		if (key.StartsWith("Joy") && (key.EndsWith("+") || key.EndsWith("-")))
		{
			axisName = key.Substring(0, key.Length - 1);
			sign = key.EndsWith("+") ? 1f : -1f;
			return true;
		}
		return false;
	}
}
