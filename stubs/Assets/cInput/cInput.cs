// Stand-in of the Asset Store package cInput (action names bound to keys, read through UnityEngine.Input; a key menu that
// rebinds them, saved in PlayerPrefs). Not the package.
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

	// a binding the player chose in the key menu is saved as "primary|secondary" under "cInput_<action>"
	const string SavedPrefix = "cInput_";

	public static GUISkin cSkin;
	// the key menu's object (ShowMenu), in the scene that opened it; the action waiting for its new key
	static Menu menu;
	static string waitingAction;

	public static void SetKey(string action, string primary) { SetKey(action, primary, string.Empty); }

	// Sets the action's default keys; it is bound to them unless the player saved a binding for it.
	public static void SetKey(string action, string primary, string secondary)
	{
		defaults[action] = new string[] { primary ?? string.Empty, secondary ?? string.Empty };
		string saved = PlayerPrefs.GetString(SavedPrefix + action, string.Empty);
		bindings[action] = saved.Length > 0 ? saved.Split('|') : new string[] { defaults[action][0], defaults[action][1] };
	}

	public static void SetAxis(string axis, string negativeAction, string positiveAction)
	{
		axes[axis] = new string[] { negativeAction, positiveAction };
	}

	public static void ForbidKey(string key)
	{
		forbiddenKeys.Add(key);
	}

	// Every action back to the keys its SetKey gave; saved bindings are dropped.
	public static void ResetInputs2()
	{
		foreach (KeyValuePair<string, string[]> d in defaults)
		{
			bindings[d.Key] = new string[] { d.Value[0], d.Value[1] };
			PlayerPrefs.SetString(SavedPrefix + d.Key, string.Empty);
		}
	}

	// Opens or closes the key menu: an immediate-mode button for each action (its name); after one is pressed the
	// next key pressed becomes the action's primary key, unless it is forbidden (ForbidKey), and is saved.
	public static void ShowMenu(bool show)
	{
		waitingAction = null;
		if (show && menu == null)
			menu = new GameObject("cInput menu").AddComponent<Menu>();
		else if (!show && menu != null)
			UnityEngine.Object.Destroy(menu.gameObject);
	}

	sealed class Menu : MonoBehaviour
	{
		void OnGUI()
		{
			float y = 40f;
			foreach (string action in defaults.Keys)
			{
				if (GUI.Button(new Rect(40f, y, 200f, 24f), action))
					waitingAction = action;
				y += 28f;
			}
		}

		void Update()
		{
			if (waitingAction == null)
				return;
			foreach (KeyCode code in Enum.GetValues(typeof(KeyCode)))
			{
				if (!Input.GetKeyDown(code))
					continue;
				string key = code.ToString();
				if (forbiddenKeys.Contains(key))
				{
					Debug.Log("cInput: " + key + " is forbidden");
					continue;
				}
				string[] keys = bindings[waitingAction];
				bindings[waitingAction] = new string[] { key, keys[1] };
				PlayerPrefs.SetString(SavedPrefix + waitingAction, key + "|" + keys[1]);
				waitingAction = null;
				return;
			}
		}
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
