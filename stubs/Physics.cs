// Stand-in for the engine's physics: colliders are boxes around their transform position, rays
// and spheres are tested against them; nothing moves by itself. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Size { get { return Vector3.one; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
	}

	/// <summary>
	/// Tested as a unit box around its position, whatever its mesh; the engine tests the mesh's own
	/// shape.
	/// </summary>
	public class MeshCollider : Collider { }

	/// <summary>What OnCollisionEnter receives; the host makes one from the other object's collider.</summary>
	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		/// <summary>The sum of the forces asked for, for a test to read.</summary>
		public Vector3 force;
		public Vector3 position { get { return transform.position; } }
		public void AddForce(Vector3 f) { force += f; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>
		/// The screen point is ignored: every ray starts at the camera and runs along its forward
		/// axis, where the engine's ray passes through the given point on the screen.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public static class Physics
	{
		/// <summary>Pairs asked to ignore each other; only recorded.</summary>
		public static readonly List<(Collider, Collider, bool)> ignored = new List<(Collider, Collider, bool)>();

		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 centre = c.transform.position, half = c.Size / 2f;
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				int axis = -1;
				bool inside = true, miss = false;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = centre[i] - half[i], hi = centre[i] + half[i];
					inside &= o > lo && o < hi;
					if (Math.Abs(d) < 1e-7f) { miss |= o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
					leave = Math.Min(leave, Math.Max(t1, t2));
				}
				if (inside || miss || axis < 0 || enter > leave || enter < 0 || enter > best) continue;
				best = enter;
				float n = ray.direction[axis] > 0 ? -1f : 1f;
				hitInfo.collider = c;
				hitInfo.distance = enter;
				hitInfo.point = ray.origin + ray.direction * enter;
				hitInfo.normal = new Vector3(axis == 0 ? n : 0, axis == 1 ? n : 0, axis == 2 ? n : 0);
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 centre = c.transform.position, half = c.Size / 2f;
				var nearest = new Vector3(
					Mathf.Clamp(position.x, centre.x - half.x, centre.x + half.x),
					Mathf.Clamp(position.y, centre.y - half.y, centre.y + half.y),
					Mathf.Clamp(position.z, centre.z - half.z, centre.z + half.z));
				return Vector3.Distance(nearest, position) <= radius;
			}).ToArray();
		}

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { ignored.Add((a, b, ignore)); }
	}
}
