// Stand-in of the Unity engine: UnityEngine.Animator and AnimatorStateInfo (keeps parameters and the played state; nothing is
// animated but a placeholder root motion).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_FullPathHash;
		internal int m_ShortNameHash;

		public int nameHash { get { return m_FullPathHash; } }

		// True for the state's full path ("Layer.State") or its short name.
		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == m_FullPathHash || hash == m_ShortNameHash;
		}
	}

	// There is no controller (the game's are art): parameters keep what is set, a trigger stays set,
	// there are no transitions, and the current state of a layer is the one last given to Play.
	// There is one layer, the base layer, named "Base" as in the game's controllers.
	// Root motion: the locomotion clips are art, absent here, so a placeholder stands for them: with applyRootMotion
	// (and no script handling OnAnimatorMove, as none here does) each fixed step moves the object forward by
	// WalkClipSpeed times the "Speed" parameter times speed, through its Rigidbody's velocity when it has a moving one
	// (so physics keeps it out of walls and gravity acts), else by its transform.
	public sealed class Animator : Behaviour
	{
		// metres a second the placeholder locomotion moves at "Speed" 1
		const float WalkClipSpeed = 2f;
		static readonly int s_SpeedId = StringToHash("Speed");
		static readonly List<Animator> s_Animators = new List<Animator>();

		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		AnimatorStateInfo m_Current;

		public float speed { get; set; } = 1f;

		public bool applyRootMotion { get; set; }

		// The root motion of the last step; the placeholder clips do not turn.
		public Vector3 deltaPosition { get; private set; }
		public Quaternion deltaRotation { get { return Quaternion.identity; } }

		static Animator() { Host.BeforeFixedUpdate += ApplyRootMotion; }

		internal override void OnAttach() { s_Animators.Add(this); }
		internal override void OnDetach() { s_Animators.Remove(this); }

		static void ApplyRootMotion()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Animator a in s_Animators.ToArray())
			{
				if (!a.applyRootMotion || a.m_GameObject.m_IsPrefab || !a.isActiveAndEnabled)
					continue;
				Transform t = a.transform;
				Vector3 velocity = t.forward * (WalkClipSpeed * a.GetFloat(s_SpeedId) * a.speed);
				a.deltaPosition = velocity * dt;
				Rigidbody body = a.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic)
					body.velocity = new Vector3(velocity.x, body.velocity.y, velocity.z);
				else
					t.position += a.deltaPosition;
			}
		}

		public int layerCount { get { return 1; } }

		// CRC-32 of the UTF-8 name.
		public static int StringToHash(string name)
		{
			return unchecked((int)BigGustave.Crc32.Calculate(Encoding.UTF8.GetBytes(name ?? "")));
		}

		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }

		public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }

		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }

		public void SetTrigger(string name) { SetBool(StringToHash(name), true); }

		// The base layer's weight is always 1, as in Unity, and there is no other layer.
		public void SetLayerWeight(int layerIndex, float weight) { }

		// layer -1 means the base layer here.
		public void Play(string stateName, int layer)
		{
			if (layer > 0) return;
			string full = stateName.Contains(".") ? stateName : "Base." + stateName;
			string shortName = stateName.Substring(stateName.LastIndexOf('.') + 1);
			m_Current = new AnimatorStateInfo { m_FullPathHash = StringToHash(full), m_ShortNameHash = StringToHash(shortName) };
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return layerIndex == 0 ? m_Current : new AnimatorStateInfo();
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

		public bool IsInTransition(int layerIndex) { return false; }
	}
}
