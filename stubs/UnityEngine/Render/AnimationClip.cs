// Stand-in of the Unity engine: UnityEngine.AnimationClip and AnimationEvent (keep curves and events; nothing is animated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
	}

	public sealed class AnimationClip : Object
	{
		readonly Dictionary<string, AnimationCurve> m_Curves = new Dictionary<string, AnimationCurve>();
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		// The curves are kept only: their values are applied to nothing. They set the clip's length.
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			string key = relativePath + "|" + (type == null ? "" : type.FullName) + "|" + propertyName;
			if (curve == null) m_Curves.Remove(key);
			else m_Curves[key] = curve;
		}

		// The time of the last key over all curves.
		public float length
		{
			get
			{
				float length = 0f;
				foreach (AnimationCurve curve in m_Curves.Values)
					if (curve.length > 0) length = Math.Max(length, curve[curve.length - 1].time);
				return length;
			}
		}

		// Kept in time order; fired by the Animation that plays the clip (see Animation).
		public void AddEvent(AnimationEvent evt)
		{
			int i = m_Events.Count;
			while (i > 0 && m_Events[i - 1].time > evt.time) i--;
			m_Events.Insert(i, evt);
		}
	}
}
