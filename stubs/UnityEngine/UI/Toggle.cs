// Stand-in of the Unity engine: UnityEngine.UI.Toggle and ToggleGroup (keep isOn, switching one on in a group switches the others off; not the engine).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		ToggleGroup m_Group;
		bool m_IsOn;

		// Joining a group while on and active switches the group's other toggles off.
		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null)
					m_Group.UnregisterToggle(this);
				m_Group = value;
				if (m_Group != null && isActiveAndEnabled)
				{
					m_Group.RegisterToggle(this);
					if (m_IsOn)
						m_Group.NotifyToggleOn(this);
				}
			}
		}

		// Switching an active toggle on in a group switches the others off.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (m_IsOn && m_Group != null && isActiveAndEnabled)
					m_Group.NotifyToggleOn(this);
			}
		}

		// Only enabled toggles are members of their group (a copy made by Instantiate joins here).
		void OnEnable()
		{
			if (m_Group != null)
				m_Group.RegisterToggle(this);
		}

		void OnDisable()
		{
			if (m_Group != null)
				m_Group.UnregisterToggle(this);
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		List<Toggle> m_Toggles = new List<Toggle>();

		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t != toggle && t != null)
					t.isOn = false;
			}
		}

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle))
				m_Toggles.Add(toggle);
		}

		public void UnregisterToggle(Toggle toggle)
		{
			m_Toggles.Remove(toggle);
		}
	}
}
