// Stand-in of the UFPS package: vp_Timer (plain stand-in written from the callers, not the package).
// A delayed call run on the main loop: In(delay, callback, iterations, interval) calls back after delay seconds of
// game time, then again every interval seconds until it has run iterations times, unless Cancel() stops it first.
// The timers are run by a hidden object of the current scene, so a scene load drops them.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer
{
	public delegate void Callback();

	private static readonly List<vp_Timer> s_Timers = new List<vp_Timer>();
	private static Runner s_Runner;

	private Callback m_Callback;
	private float m_DueTime;
	private int m_Iterations;
	private float m_Interval;

	public static vp_Timer In(float delay, Callback callback, int iterations = 1, float interval = 0f)
	{
		if (s_Runner == null)
		{
			s_Timers.Clear();
			s_Runner = new GameObject("vp_Timer").AddComponent<Runner>();
		}
		vp_Timer timer = new vp_Timer();
		timer.m_Callback = callback;
		timer.m_DueTime = Time.time + delay;
		timer.m_Iterations = Mathf.Max(1, iterations);
		timer.m_Interval = interval;
		s_Timers.Add(timer);
		return timer;
	}

	public void Cancel()
	{
		s_Timers.Remove(this);
	}

	private static void Tick()
	{
		foreach (vp_Timer timer in s_Timers.ToArray())
		{
			if (!s_Timers.Contains(timer) || Time.time < timer.m_DueTime)
				continue;
			timer.m_Iterations--;
			if (timer.m_Iterations > 0)
				timer.m_DueTime += timer.m_Interval;
			else
				s_Timers.Remove(timer);
			if (timer.m_Callback != null)
				timer.m_Callback();
		}
	}

	private class Runner : MonoBehaviour
	{
		private void Update()
		{
			Tick();
		}

		private void OnDestroy()
		{
			if (ReferenceEquals(s_Runner, this))
				s_Timers.Clear();
		}
	}
}
