// The host: plays the engine's part for the example and the tests only (nothing in src/ calls it). It holds the
// scene's objects, registers scene builders, steps frames with a given delta time (no waiting on the clock) and
// runs the life cycle: Awake/OnEnable, Start, Update, coroutines, triggers, LateUpdate, OnGUI, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static readonly Dictionary<string, Queue<object>> gui = new Dictionary<string, Queue<object>>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>(), buttonsBefore = new Dictionary<string, bool>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static List<Behaviour> deferred;
		static int frame, pendingScene = -1;
		internal static int sceneIndex;
		public static Action<string> Log;
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
		public static bool Quitted { get; internal set; }

		public static void Reset()
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); coroutines.Clear(); builders.Clear(); doomed.Clear(); touching.Clear(); gui.Clear();
			axes.Clear(); buttons.Clear(); buttonsBefore.Clear(); keys.Clear(); keysBefore.Clear();
			Time.time = 0; Time.deltaTime = 0.02f; frame = 0; pendingScene = -1; sceneIndex = 0; Quitted = false;
			deferred = null;
		}
		public static void RegisterScene(int buildIndex, Action build) => builders[buildIndex] = build;
		public static void LoadScene(int buildIndex)
		{
			foreach (var g in objects.ToList()) Kill(g);
			coroutines.Clear(); touching.Clear(); doomed.Clear(); pendingScene = -1;
			sceneIndex = buildIndex;
			deferred = new List<Behaviour>();
			try { builders[buildIndex](); }
			finally
			{
				var list = deferred; deferred = null;
				foreach (var b in list.Where(b => b.go.activeInHierarchy && !b.destroyed)) Wake(b);
			}
		}
		internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

		public static void QueueGUI(string key, object value)
		{
			if (!gui.TryGetValue(key, out var q)) gui[key] = q = new Queue<object>();
			q.Enqueue(value);
		}
		internal static T TakeGUI<T>(string key, T current) => gui.TryGetValue(key, out var q) && q.Count > 0 ? (T)q.Dequeue() : current;
		public static void SetAxis(string name, float v) => axes[name] = v;
		public static void SetButton(string name, bool held) => buttons[name] = held;
		public static void SetKey(KeyCode k, bool held) { if (held) keys.Add(k); else keys.Remove(k); }

		public static void Run(float seconds, float dt = 0.02f)
		{
			float end = Time.time + seconds - dt / 2;
			while (Time.time < end && !Quitted) Step(dt);
		}

		public static void Step(float dt = 0.02f)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (var b in Live())
				if (!b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					if (Call(b, "Start", null) is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
				}
			foreach (var b in Live()) if (b.isActiveAndEnabled && b.started) Call(b, "Update", null);
			foreach (var c in coroutines.ToList()) Resume(c);
			coroutines.RemoveAll(c => c.done);
			// Trigger messages go out here, after Update and the coroutines and before LateUpdate,
			// in the same step. Unity sends them from its physics step, which runs before Update
			// at its own fixed rate.
			Triggers();
			foreach (var b in Live()) if (b.isActiveAndEnabled && b.started) Call(b, "LateUpdate", null);
			GUI.BeginFrame();
			foreach (var b in Live()) if (b.isActiveAndEnabled && b.started) Call(b, "OnGUI", null);
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); Kill(d.obj); }
			objects.RemoveAll(g => g.destroyed);
			buttonsBefore.Clear(); foreach (var kv in buttons) buttonsBefore[kv.Key] = kv.Value;
			keysBefore.Clear(); keysBefore.UnionWith(keys);
			if (pendingScene >= 0) LoadScene(pendingScene);
		}

		static List<Behaviour> Live() => objects.ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

		internal static IEnumerable<GameObject> Subtree(GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.children.ToList())
				foreach (var s in Subtree(c.gameObject)) yield return s;
		}

		// ---- life cycle ----
		internal static void Added(Component c)
		{
			if (c is Behaviour b && c.go.activeInHierarchy)
			{
				if (deferred != null) deferred.Add(b); else Wake(b);
			}
		}
		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.isActiveAndEnabled) Call(b, "OnEnable", null);
		}
		internal static void ActivationChanged(List<GameObject> before, List<GameObject> after)
		{
			foreach (var g in before.Except(after))
				foreach (var b in g.components.OfType<Behaviour>().ToList())
				{
					coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
					if (b.enabled && b.awoken) Call(b, "OnDisable", null);
				}
			foreach (var g in after.Except(before))
				foreach (var b in g.components.OfType<Behaviour>().ToList())
				{
					if (deferred != null) deferred.Add(b);
					else if (b.enabled || !b.awoken) Wake(b);
				}
		}
		internal static void EnabledChanged(Behaviour b, bool was)
		{
			if (deferred != null || !b.go.activeInHierarchy) return;
			if (!was && b.isActiveAndEnabled) Wake(b);
			else if (was && !b.isActiveAndEnabled) Call(b, "OnDisable", null);
		}

		// ---- reflection calls and messages ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}
		static object Call(Component c, string name, object arg)
		{
			var m = Method(c.GetType(), name);
			if (m == null) return null;
			var ps = m.GetParameters();
			if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
			{
				Debug.LogError("Failed to call " + name + " of " + c.GetType().Name + " with a " + arg.GetType().Name);
				return null;
			}
			// An exception thrown in a message is rethrown with its own stack trace and ends the
			// whole Step, so later behaviours miss that frame. Unity logs such an exception and
			// goes on with the other scripts.
			try { return m.Invoke(c, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
		internal static bool Send(GameObject g, string name, object arg)
		{
			bool any = false;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				if (b.isActiveAndEnabled && Method(b.GetType(), name) != null) { any = true; Call(b, name, arg); }
			return any;
		}
		internal static void SendAll(string name, object arg)
		{
			foreach (var b in Live()) if (b.isActiveAndEnabled) Call(b, name, arg);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, frame = frame };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Resume(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; return; }
			switch (c.wait)
			{
				case null: if (c.frame == frame) return; break;
				case WaitForSeconds w: if (Time.time < w.seconds) return; break;
				case Coroutine inner: if (!inner.done) return; break;
			}
			Advance(c);
		}
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				var top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				c.frame = frame;
				switch (top.Current)
				{
					case WaitForSeconds w: c.wait = new WaitForSeconds(Time.time + w.seconds - 1e-4f); return;
					case IEnumerator nested: c.stack.Push(nested); continue;
					default: c.wait = top.Current as Coroutine; return;
				}
			}
			c.done = true;
		}

		// ---- triggers ----
		static void Triggers()
		{
			var cols = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var boxes = cols.Select(c => c.Box).ToList(); // once per frame: nothing moves while pairs are found
			var bounds = boxes.Select(x => x.bounds).ToList();
			var bodies = cols.Select(c => c.attachedRigidbody).ToList();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// A pair here needs only one trigger collider and no Rigidbody. Unity sends no
					// trigger message when neither collider has a Rigidbody.
					if (!(a.isTrigger || b.isTrigger) || a.go == b.go) continue;
					var ra = bodies[i];
					if (ra != null && ra == bodies[j]) continue;
					if (bounds[i].Intersects(bounds[j]) && boxes[i].Overlaps(boxes[j])) now.Add((a, b));
				}
			foreach (var p in touching.Except(now).ToList())
			{
				touching.Remove(p);
				if (Valid(p.Item1) && Valid(p.Item2)) { Send(p.Item1.go, "OnTriggerExit", p.Item2); Send(p.Item2.go, "OnTriggerExit", p.Item1); }
			}
			foreach (var p in now.Except(touching).ToList())
			{
				touching.Add(p);
				if (Valid(p.Item1) && Valid(p.Item2)) Send(p.Item1.go, "OnTriggerEnter", p.Item2);
				if (Valid(p.Item1) && Valid(p.Item2)) Send(p.Item2.go, "OnTriggerEnter", p.Item1);
			}
		}
		static bool Valid(Collider c) => !c.destroyed && c.enabled && c.go.activeInHierarchy;
		internal static IEnumerable<Collider> Colliders() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

		// ---- destroy and instantiate ----
		internal static void Destroy(Object o, float t)
		{
			if (o is null || o.destroyed) return;
			doomed.Add((o, Time.time + t));
		}
		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				var sub = Subtree(g).ToList();
				ActivationChanged(sub.Where(x => x.activeInHierarchy).ToList(), new List<GameObject>());
				g.transform.parent?.children.Remove(g.transform);
				// Destroying here calls OnDisable but never OnDestroy. Unity calls OnDestroy on
				// each destroyed behaviour that had woken.
				foreach (var x in sub) { x.destroyed = true; x.components.ForEach(c => c.destroyed = true); }
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.isActiveAndEnabled) Call(b, "OnDisable", null);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original is Component oc ? oc.go : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var saved = deferred; deferred = new List<Behaviour>();
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
			var wake = deferred; deferred = saved;
			foreach (var b in wake.Where(b => b.go.activeInHierarchy)) Added(b);
			return original is Component ? map[original] : copy;
		}
		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.active = src.active;
			map[src] = g; map[src.transform] = g.transform;
			if (parent != null) { g.transform.SetParent(parent, false); }
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var k = (Component)c.RawClone();
				k.awoken = k.started = false;
				g.Attach(k);
				k.Cloned();
				map[c] = k;
				if (k is Behaviour b && g.activeInHierarchy) deferred.Add(b);
			}
			foreach (var ch in src.transform.children.Where(t => !t.destroyed).ToList()) Copy(ch.gameObject, g.transform, map);
			return g;
		}
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c is Transform) return;
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType.Assembly == typeof(Host).Assembly && f.DeclaringType.Namespace == "UnityEngine") continue;
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
					else if (v is Array a && !(v is string))
					{
						var n = (Array)a.Clone();
						for (int i = 0; i < n.Length; i++) if (n.GetValue(i) is Object e && map.TryGetValue(e, out var me)) n.SetValue(me, i);
						f.SetValue(c, n);
					}
					else if (v is IList l && v.GetType().IsGenericType)
					{
						var n = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in l) n.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
						f.SetValue(c, n);
					}
				}
		}

		internal static void Quit()
		{
			SendAll("OnApplicationQuit", null);
			Quitted = true;
		}
	}
}
