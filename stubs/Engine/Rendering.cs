// Stand-in for the engine's rendering, animation, audio and navigation components (UnityEngine): they keep the
// values the code sets and answer from them. No drawing, no clips, no sound, no navmesh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && go.activeInHierarchy;
		public Material material { get; set; } = new Material();
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		internal readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points.TryGetValue(index, out var p) ? p : Vector3.zero;
	}
	public class Material : Object { public Color color { get; set; } = Color.white; }
	public class Texture : Object { }
	public class RenderTexture : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length { get; set; } }

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public static Camera main => Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			float z = Math.Abs(l.z) < 1e-5f ? 1e-5f : l.z;
			return new Vector3(0.5f + l.x / (z * h * aspect) / 2, 0.5f + l.y / (z * h) / 2, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		float enteredAt;
		public float speed { get; set; } = 1;
		internal override void Cloned() => parameters = new Dictionary<string, object>(parameters);
		/// <summary>
		/// A trigger here switches at once to a state named like the trigger, and the flag is never
		/// reset; in Unity a trigger only feeds the controller's transitions and is consumed when
		/// used.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; Play(name); }
		public void Play(string stateName) { state = stateName; enteredAt = Time.time; }
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
		public void SetInteger(string name, int value) => parameters[name] = value;
		/// <summary>
		/// normalizedTime here is seconds since Play times speed, so 1.5 s at speed 1 gives 1.5 for
		/// any clip; Unity divides by the state's length.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
			new AnimatorStateInfo { state = state, normalizedTime = (Time.time - enteredAt) * speed };
		/// <summary>
		/// Always false in this stub, and the two look-at calls below do nothing.
		/// </summary>
		public bool IsInTransition(int layer) => false;
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
		public void SetLookAtPosition(Vector3 position) { }
	}

	/// <summary>The legacy animation component: it only keeps whether a clip plays.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying => playing != null;
		public bool Play(string name) { playing = name; return true; }
		public void Stop() => playing = null;
	}

	/// <summary>Moves straight toward its destination at speed each frame while enabled and not stopped.</summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 dest;
		public bool hasPath { get; private set; }
		public bool isStopped { get; set; }
		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8;
		public float angularSpeed { get; set; } = 120;
		public float stoppingDistance { get; set; }
		public bool updateRotation { get; set; } = true;
		public bool pathPending => false;
		public Vector3 velocity { get; set; }
		public Vector3 destination { get => dest; set => SetDestination(value); }
		public bool SetDestination(Vector3 target) { dest = target; hasPath = true; return true; }
		public float remainingDistance => hasPath ? Vector3.Distance(Flat(transform.position), Flat(dest)) : 0;
		static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
		public void Stop() => isStopped = true;
		public void Resume() => isStopped = false;
		void Update()
		{
			velocity = Vector3.zero;
			if (isStopped || !hasPath) return;
			Vector3 to = Flat(dest) - Flat(transform.position);
			if (to.magnitude <= stoppingDistance || to.magnitude < 1e-3f) return;
			Vector3 step = to.normalized * Math.Min(speed * Time.deltaTime, to.magnitude);
			transform.position += step;
			velocity = step / Time.deltaTime;
			if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
		}
	}
}
