// Stand-in for the engine's physics (UnityEngine): colliders as boxes that turn with their object (bounds is the
// axis-aligned world box around the turned one), Rigidbody that keeps its values (AddForce changes velocity; nothing
// integrates it), CharacterController.Move, Raycast/Linecast against collider bounds, layers. No simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size => extents * 2;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Intersects(Bounds b) =>
			min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		public bool Contains(Vector3 p) =>
			p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		/// <summary>Distance along the ray (direction of length 1) to where it enters the box, or -1.</summary>
		internal float Enter(Vector3 o, Vector3 d)
		{
			float tmin = 0, tmax = float.MaxValue;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1;
			}
			return tmin;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => go.GetComponentInParent<Rigidbody>();
		internal virtual Vector3 LocalSize => Vector3.one;
		internal virtual Vector3 LocalCenter => Vector3.zero;
		public Bounds bounds => Box.bounds;
		internal OrientedBox Box
		{
			get
			{
				Vector3 s = transform.lossyScale, z = LocalSize; Quaternion r = transform.rotation;
				return new OrientedBox { c = transform.TransformPoint(LocalCenter), u = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward },
					e = new[] { Math.Abs(s.x * z.x) / 2, Math.Abs(s.y * z.y) / 2, Math.Abs(s.z * z.z) / 2 } };
			}
		}
	}
	/// <summary>A collider's box turned with its object: world centre, unit axes, half extents along them.</summary>
	internal struct OrientedBox
	{
		public Vector3 c; public Vector3[] u; public float[] e;
		float Radius(Vector3 n) => e[0] * Math.Abs(Vector3.Dot(u[0], n)) + e[1] * Math.Abs(Vector3.Dot(u[1], n)) + e[2] * Math.Abs(Vector3.Dot(u[2], n));
		public Bounds bounds => new Bounds(c, 2 * new Vector3(Radius(Vector3.right), Radius(Vector3.up), Radius(Vector3.forward)));
		/// <summary>Separating-axis test: the 6 face axes and the 9 crosses of an edge of each (parallel pairs skipped).</summary>
		public bool Overlaps(OrientedBox b)
		{
			Vector3 d = b.c - c;
			foreach (Vector3 n in u.Concat(b.u).Concat(u.SelectMany(x => b.u, Vector3.Cross)))
				if (n.sqrMagnitude > 1e-6f && Math.Abs(Vector3.Dot(d, n)) > Radius(n) + b.Radius(n)) return false;
			return true;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalSize => size;
		internal override Vector3 LocalCenter => center;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 LocalSize => Vector3.one * radius * 2;
		internal override Vector3 LocalCenter => center;
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		internal override Vector3 LocalSize => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
		internal override Vector3 LocalCenter => center;
	}
	public class CharacterController : CapsuleCollider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			// Move ignores every collider: the motion is applied in full and None is always
			// returned. Unity's controller stops or slides at colliders and reports the sides it
			// touched.
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
		public Vector3 velocity { get; private set; }
	}
	public enum CollisionFlags { None = 0 }
	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody => collider?.attachedRigidbody;
		public GameObject gameObject => collider?.gameObject;
		public Vector3 moveDirection { get; internal set; }
		public Vector3 point { get; internal set; }
		public CharacterController controller { get; internal set; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float drag { get; set; }
		public float mass { get; set; } = 1;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			// Force and Impulse both add force divided by mass, and Acceleration adds force as is.
			// Unity multiplies Force and Acceleration by the physics time step, so mass 2 and
			// force 10 add 5 here but only 5 times the step in Unity.
			velocity += mode == ForceMode.Impulse || mode == ForceMode.Force ? force / mass : force;
		}
		/// <summary>
		/// The position is ignored, so no spin results; Unity adds torque when the point is away
		/// from the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force, ForceMode.Force);
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string name)
		{
			// An unknown name is appended and given a new index, 8 for the first one; Unity
			// returns -1 for a layer name that is not defined.
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Host.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				var b = c.bounds;
				if (b.Contains(origin)) continue;
				float t = b.Enter(origin, d);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				// The normal is just the reversed ray direction, not the face normal Unity
				// reports. Every collider, spheres and capsules too, is hit as its axis-aligned
				// bounds.
				hit = new RaycastHit { point = origin + d * t, distance = t, collider = c, normal = -d };
			}
			return hit.collider != null;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) => Linecast(start, end, out hit, DefaultRaycastLayers);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) => Raycast(start, end - start, out hit, Vector3.Distance(start, end), layerMask);
	}
}
