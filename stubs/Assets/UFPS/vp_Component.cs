// Stand-in of the UFPS package: vp_Component (plain stand-in written from the callers, not the package).
// The base of the player's scripts: the frame-time factor and a list of named states that callers turn on and off.
// A state has no preset behind it here; it is only its name and whether it is on.
using System.Collections.Generic;
using UnityEngine;

public class vp_Component : MonoBehaviour
{
	// frame time scaled to 60 fps: 1 at 60 fps, 2 at 30 fps
	protected float m_Delta = 1f;

	// the states that are on, and the states that may not be turned on
	protected List<string> m_EnabledStates = new List<string>();
	protected List<string> m_BlockedStates = new List<string>();

	protected virtual void Awake()
	{
	}

	protected virtual void Update()
	{
		m_Delta = Time.deltaTime * 60f;
	}

	/// <summary>
	/// Turns a state on or off; a state that is not allowed stays off.
	/// </summary>
	public void SetState(string state, bool isEnabled)
	{
		if (isEnabled)
		{
			if (!m_BlockedStates.Contains(state) && !m_EnabledStates.Contains(state))
				m_EnabledStates.Add(state);
		}
		else
		{
			m_EnabledStates.Remove(state);
		}
	}

	public bool StateEnabled(string state)
	{
		return m_EnabledStates.Contains(state);
	}

	/// <summary>
	/// Allows or forbids a state on this component and on every vp_Component below it; forbidding turns it off.
	/// </summary>
	public void AllowStateRecursively(string state, bool isAllowed)
	{
		foreach (vp_Component c in GetComponentsInChildren<vp_Component>(true))
		{
			if (isAllowed)
			{
				c.m_BlockedStates.Remove(state);
			}
			else
			{
				if (!c.m_BlockedStates.Contains(state))
					c.m_BlockedStates.Add(state);
				c.m_EnabledStates.Remove(state);
			}
		}
	}

	/// <summary>
	/// Turns every state off.
	/// </summary>
	public void ResetState()
	{
		m_EnabledStates.Clear();
	}
}
