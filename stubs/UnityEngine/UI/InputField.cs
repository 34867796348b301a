// Stand-in of the Unity engine: UnityEngine.UI.InputField (keeps its text; while active, typed text replaces it, then adds to it, Return ends the edit and Escape cancels it; not the engine).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		SubmitEvent m_OnEndEdit = new SubmitEvent();
		string m_Text = string.Empty;
		string m_OriginalText = string.Empty;
		bool m_AllowInput;
		bool m_WasCanceled;
		bool m_SelectAll;

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		// null is kept as an empty string.
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public bool wasCanceled
		{
			get { return m_WasCanceled; }
		}

		public void ActivateInputField()
		{
			if (m_AllowInput)
				return;
			m_AllowInput = true;
			m_WasCanceled = false;
			m_SelectAll = true;
			m_OriginalText = m_Text;
		}

		// Ends the edit: a cancelled edit gets its text back, then onEndEdit is sent once.
		public void DeactivateInputField()
		{
			if (!m_AllowInput)
				return;
			m_AllowInput = false;
			if (m_WasCanceled)
				text = m_OriginalText;
			m_OnEndEdit.Invoke(m_Text);
		}

		void Update()
		{
			if (!m_AllowInput)
				return;
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				m_WasCanceled = true;
				DeactivateInputField();
			}
			else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				DeactivateInputField();
			}
			else if (Input.inputString.Length > 0)
			{
				text = (m_SelectAll ? string.Empty : m_Text) + Input.inputString;
				m_SelectAll = false;
			}
		}
	}
}
