/*
 * Builds animation clips in code at startup and plays them through the legacy Animation component.
 * One clip slides the object along local x and fires a spawn event, one drives two material
 * properties, and one bends a skinned quad that is assembled at runtime. Another component moves
 * the object along a response curve each frame. Each Start creates a clip, binds curves by
 * property path, adds the clip under a name and plays it, and the classes share no state.
 */
using UnityEngine;

[System.Serializable()] [RequireComponent(typeof(Animation))]
public class AnimationEventTest : MonoBehaviour {
	public GameObject prefab;
	public AnimationEventTest() {}
	public virtual void Start() {
		AnimationClip _clip = new UnityEngine.AnimationClip();
		// EaseInOut from (0,0) to (3,10): local x eases from 0 to 10 over three seconds, so the
		// event at one second fires while the object is still moving.
		AnimationCurve _curve = AnimationCurve.EaseInOut(0f, 0f, 3f, 10f);
		_clip.SetCurve("", typeof(Transform), "m_LocalPosition.x", _curve);
		AnimationEvent _event = new UnityEngine.AnimationEvent();
		_event.time = 1f;
		// When playback passes one second, the event is sent by this method name to the object's
		// components, and InstantiateParticle below matches it and receives the event as its
		// argument.
		_event.functionName = "InstantiateParticle";
		_clip.AddEvent(_event);
		GetComponent<Animation>().AddClip(_clip, "test");
		GetComponent<Animation>().Play("test");
	}
	public virtual void InstantiateParticle(AnimationEvent animEvent) {
		// Spawns a copy of prefab at this object's position and rotation at the moment the event
		// fires.
		UnityEngine.Object.Instantiate(prefab, transform.position, transform.rotation);
	}
	public virtual void Main() {}
}
[System.Serializable()] [RequireComponent(typeof(Animation))]
public class MaterialAnimation : MonoBehaviour {
	public MaterialAnimation() {}
	public virtual void Start() {
		AnimationClip _clip = new UnityEngine.AnimationClip();
		_clip.SetCurve("", typeof(Material), "_Color.a", AnimationCurve.EaseInOut(0f, 0f, 1f, 2f));
		// Linear ramp from 0 to 360 over 1.8 seconds. The Loop post-wrap repeats the ramp after
		// 1.8 s instead of holding 360, while the alpha curve above ends at 1 s.
		AnimationCurve _curve = AnimationCurve.Linear(0f, 0f, 1.8f, 360f);
		_curve.postWrapMode = UnityEngine.WrapMode.Loop;
		_clip.SetCurve("", typeof(Material), "_MainTex.rotation", _curve);
		GetComponent<Animation>().AddClip(_clip, _clip.name);
		GetComponent<Animation>().Play(_clip.name);
	}
	public virtual void Main() {}
}
[System.Serializable()]
public class ProceduralSkinnedMesh : MonoBehaviour {
	public ProceduralSkinnedMesh() {}
	public virtual void Start() {
		gameObject.AddComponent (typeof(Animation));
		gameObject.AddComponent (typeof(SkinnedMeshRenderer));
		// Create the mesh and skinned mesh renderer
		SkinnedMeshRenderer rend = (SkinnedMeshRenderer)(GetComponent(typeof(SkinnedMeshRenderer)));
		Mesh mesh = new Mesh();
		// Create triangles
		Vector3[] vertices = new Vector3[4];
		// Four corners of a quad in the XY plane, 2 wide and 5 tall: vertices 0 and 1 are at the
		// bottom (y=0) and vertices 2 and 3 are at the top (y=5).
		vertices[0] = new Vector3(-1f, 0f, 0f);
		vertices[1] = new Vector3(1f, 0f, 0f);
		vertices[2] = new Vector3(-1f, 5f, 0f);
		vertices[3] = new Vector3(1f, 5f, 0f);
		Vector2[] uv = new Vector2[4];
		uv[0] = new Vector2(0f, 0f);
		uv[1] = new Vector2(1f, 0f);
		uv[2] = new Vector2(0f, 1f);
		uv[3] = new Vector2(1f, 1f);
		// Triangles (0,1,2) and (1,3,2) cover the quad, and the UVs above map the bottom to v=0
		// and the top to v=1.
		int[] triangles = new int[6] {0, 1, 2, 1, 3, 2};
		// Assign them
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateNormals ();
		rend.material = new UnityEngine.Material (Shader.Find("Diffuse"));
		// Create the bind poses and bones
		BoneWeight[] weights = new BoneWeight[4];
		// Each vertex is fully weighted to one bone: the bottom pair to bone 0 and the top pair to
		// bone 1, so each edge follows only its own bone.
		weights[0].boneIndex0 = 0;
		weights[0].weight0 = 1f;
		weights[1].boneIndex0 = 0;
		weights[1].weight0 = 1f;
		weights[2].boneIndex0 = 1;
		weights[2].weight0 = 1f;
		weights[3].boneIndex0 = 1;
		weights[3].weight0 = 1f;
		mesh.boneWeights = weights;
		// Create two bones
		Transform[] bones = new Transform[2];
		Matrix4x4[] bindPoses = new Matrix4x4[2];
		bones[0] = new GameObject("Lower").transform;
		bones[0].parent = transform;
		bones[0].localRotation = Quaternion.identity;
		bones[0].localPosition = Vector3.zero;
		// The bind pose maps mesh space into the bone's space at bind time. With the bone at the
		// local origin and no rotation, it cancels the parent transform, so the mesh starts
		// undeformed.
		bindPoses[0] = bones[0].worldToLocalMatrix * transform.localToWorldMatrix;
		bones[1] = new GameObject("Upper").transform;
		bones[1].parent = transform;
		bones[1].localRotation = Quaternion.identity;
		// The upper bone sits at y=5, the height of the top vertices, so its bind pose offsets
		// them by that height.
		bones[1].localPosition = new Vector3(0f, 5f, 0f);
		bindPoses[1] = bones[1].worldToLocalMatrix * transform.localToWorldMatrix;
		// Assign bindposes and bones
		mesh.bindposes = bindPoses;
		rend.bones = bones;
		// Bone weights index into both rend.bones and mesh.bindposes, so the two arrays must keep
		// the same order, with Lower first.
		rend.sharedMesh = mesh;
		// Create animation to move the middle
		AnimationCurve curve = new UnityEngine.AnimationCurve();
		// Keys (0,0), (1,3) and (2,0) with flat tangents: the Lower bone moves out to z=3 at one
		// second and back by two seconds, swinging the bottom edge while the top stays put.
		curve.keys = new UnityEngine.Keyframe[] {new UnityEngine.Keyframe(0f, 0f, 0f, 0f), new UnityEngine.Keyframe(1f, 3f, 0f, 0f), new UnityEngine.Keyframe(2f, 0f, 0f, 0f)};
		AnimationClip _clip = new UnityEngine.AnimationClip();
		// The path "Lower" names the child GameObject created above, so renaming that object
		// breaks the binding.
		_clip.SetCurve("Lower", typeof(Transform), "m_LocalPosition.z", curve);
		GetComponent<Animation>().AddClip(_clip, "test");
		GetComponent<Animation>().Play("test");
	}
	public virtual void Main() {}
}
[System.Serializable()]
public enum CharacterState {
Idle = 0,
Walking = 1,
Trotting = 2,
Running = 3,
Jumping = 4,
}
[System.Serializable()]
public class ResponseCurveTest : MonoBehaviour {
	public AnimationCurve curve;
	public ResponseCurveTest() {
		curve = AnimationCurve.Linear(0f, 0f, 10f, 10f);
	}
	public virtual void Update() {
		{
			// transform.position returns a copy, so each axis is changed on a local variable and
			// then written back.
			Vector3 x_pos = transform.position;
			x_pos.x = Time.time;
			transform.position = x_pos;
		}
		Vector3 y_pos = transform.position;
		// With the default linear curve from 0 to 10, y equals x inside that range; for example,
		// at 4 s the object is at x=4, y=4.
		y_pos.y = curve.Evaluate(Time.time);
		transform.position = y_pos;
	}
	public virtual void Main() {}
}
[System.Serializable()]
public enum ConstraintAxis {
X = 0,
Y = 1,
Z = 2,
}
[System.Serializable()]
public enum ControlState {
WaitingForFirstTouch = 0,
WaitingForSecondTouch = 1,
MovingCharacter = 2,
WaitingForMovement = 3,
ZoomingCamera = 4,
RotatingCamera = 5,
WaitingForNoFingers = 6,
}
[System.Serializable()]
public enum MovementTransferOnJump {
None = 0,
InitTransfer = 1,
PermaTransfer = 2,
PermaLocked = 3,
}
