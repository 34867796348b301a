// Stand-in of the Unity engine: UnityEngine.Animation and AnimationState (play state and clip events; nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		internal bool m_Fresh;
		internal int m_PlayCount;

		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public bool enabled { get; set; }
	}

	// A played clip runs once from its start to its length. While it runs, each frame's time step
	// (Host's AfterUpdate) fires the clip's events it passes: SendMessage(functionName, event) to
	// this GameObject.
	public sealed class Animation : Behaviour
	{
		static readonly List<Animation> s_Animations = new List<Animation>();

		readonly List<AnimationState> m_States = new List<AnimationState>();

		static Animation() { Host.AfterUpdate += Tick; }

		internal override void OnAttach() { s_Animations.Add(this); }
		internal override void OnDetach() { s_Animations.Remove(this); }

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_States)
					if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = this[newName];
			if (state == null)
			{
				state = new AnimationState { name = newName };
				m_States.Add(state);
			}
			state.clip = clip;
		}

		// Stops the others; a clip already playing goes on without rewinding, as in Unity.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in m_States)
				if (s != state) Halt(s);
			if (!state.enabled)
			{
				state.enabled = true;
				state.time = 0f;
				state.m_Fresh = true;
				state.m_PlayCount++;
			}
			return true;
		}

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		static void Tick()
		{
			foreach (Animation a in s_Animations.ToArray())
				if (a != null && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
		}

		void Advance(float dt)
		{
			foreach (AnimationState state in m_States.ToArray())
			{
				if (!state.enabled || state.clip == null) continue;
				int play = state.m_PlayCount;
				float from = state.time, to = from + dt, length = state.clip.length;
				bool fresh = state.m_Fresh;
				state.m_Fresh = false;
				foreach (AnimationEvent e in state.clip.m_Events.ToArray())
				{
					if (e.time > to || e.time > length) break;
					if (e.time < from || (e.time == from && !fresh)) continue;
					gameObject.SendMessage(e.functionName, e);
					// A receiver that stopped or replayed the clip ends this step.
					if (this == null || !state.enabled || state.m_PlayCount != play) break;
				}
				if (this == null || !state.enabled || state.m_PlayCount != play) continue;
				if (to >= length) Halt(state);
				else state.time = to;
			}
		}
	}
}
