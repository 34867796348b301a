// Stand-in of the Unity engine: UnityEngine.AnimationCurve, Keyframe and WrapMode (Hermite curve, not the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public struct Keyframe
	{
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	// Keys kept in time order. Between two keys the value follows a cubic Hermite segment built from the
	// left key's outTangent and the right key's inTangent; an infinite tangent makes the segment a step.
	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		WrapMode m_PreWrapMode = WrapMode.ClampForever;
		WrapMode m_PostWrapMode = WrapMode.ClampForever;

		public WrapMode preWrapMode { get { return m_PreWrapMode; } set { m_PreWrapMode = value; } }
		public WrapMode postWrapMode { get { return m_PostWrapMode; } set { m_PostWrapMode = value; } }

		public AnimationCurve() { }

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return m_Keys.Count; } }

		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0)
				return 0f;
			if (n == 1)
				return m_Keys[0].value;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time;
			float span = end - start;
			if (time < start)
			{
				if (span <= 0f || !Wraps(preWrapMode))
					return m_Keys[0].value;
				time = WrapTime(time - start, span, preWrapMode) + start;
			}
			else if (time > end)
			{
				if (span <= 0f || !Wraps(postWrapMode))
					return m_Keys[n - 1].value;
				time = WrapTime(time - start, span, postWrapMode) + start;
			}
			int i = 0;
			while (i < n - 2 && time > m_Keys[i + 1].time)
				i++;
			return Segment(m_Keys[i], m_Keys[i + 1], time);
		}

		static bool Wraps(WrapMode mode) { return mode == WrapMode.Loop || mode == WrapMode.PingPong; }

		static float WrapTime(float t, float span, WrapMode mode)
		{
			return mode == WrapMode.Loop ? Mathf.Repeat(t, span) : Mathf.PingPong(t, span);
		}

		/// <summary>
		/// Unity keys can carry weighted tangents that reshape a segment, but this Keyframe has no
		/// weights, so every segment here is a plain cubic Hermite.
		/// </summary>
		static float Segment(Keyframe k0, Keyframe k1, float time)
		{
			float dt = k1.time - k0.time;
			if (dt <= 0f)
				return k1.value;
			float m0 = k0.outTangent, m1 = k1.inTangent;
			if (float.IsInfinity(m0) || float.IsInfinity(m1))
				return time < k1.time ? k0.value : k1.value;
			float s = (time - k0.time) / dt;
			float s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(
				new Keyframe(timeStart, valueStart, tangent, tangent),
				new Keyframe(timeEnd, valueEnd, tangent, tangent));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(
				new Keyframe(timeStart, valueStart, 0f, 0f),
				new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}
}
