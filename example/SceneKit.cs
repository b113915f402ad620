using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for building scenes the way a scene file describes them: named objects under a
/// parent at a local position, components with the values their inspector would hold.
/// </summary>
public static class SceneKit
{
	/// <summary>A new object under parent (null: a root) at a local position, with the given components.</summary>
	public static GameObject Obj(string name, Transform parent, Vector3 pos, params Type[] comps)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		foreach (Type t in comps) Serialized(go.AddComponent(t));
		return go;
	}

	public static GameObject Obj(string name, Transform parent) => Obj(name, parent, Vector3.zero);

	/// <summary>Adds a component; public array, list and string fields start empty, as a loaded scene leaves them.</summary>
	public static T Add<T>(GameObject go) where T : Component => (T)Serialized(go.AddComponent<T>());

	public static Component Serialized(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null || f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		return c;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, Vector3 center = default)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size; b.center = center; b.isTrigger = trigger;
		return b;
	}

	public static SphereCollider Sphere(GameObject go, float radius, bool trigger = false, Vector3 center = default)
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = radius; s.center = center; s.isTrigger = trigger;
		return s;
	}

	public static CapsuleCollider Capsule(GameObject go, float radius, float height, Vector3 center = default)
	{
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		c.radius = radius; c.height = height; c.center = center;
		return c;
	}

	/// <summary>Adds n AudioSources in order (scripts index them by position).</summary>
	public static AudioSource[] Audio(GameObject go, int n)
	{
		AudioSource[] list = new AudioSource[n];
		for (int i = 0; i < n; i++) list[i] = go.AddComponent<AudioSource>();
		return list;
	}

	/// <summary>A child object holding a UI Text.</summary>
	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A child object holding a mesh renderer (blank art).</summary>
	public static GameObject Mesh(string name, Transform parent, Vector3 pos)
	{
		GameObject go = Obj(name, parent, pos);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static int Layer(string name) => LayerMask.NameToLayer(name);

	public static GameObject Tagged(GameObject go, string tag) { go.tag = tag; return go; }
}
