// Stand-in for the Unity engine: physics kept plain. Every collider is a sphere around its transform
// (SphereCollider.radius, half the largest BoxCollider size, CharacterController.radius); OverlapSphere
// and Raycast test those spheres; the player loop sends the trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Queries and the trigger pass test each live collider as a world-scaled sphere, and Body
	/// finds the object that counts as moving it.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal virtual float LocalRadius { get { return 0.5f; } }
		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return LocalRadius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		// The object that moves this collider: the nearest one, itself or above, with a body.
		internal GameObject Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody>() != null || t.gameObject.GetComponent<CharacterController>() != null)
						return t.gameObject;
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && go != null && go.activeInHierarchy; } }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		internal override float LocalRadius { get { return radius; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		internal override float LocalRadius { get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2f; } }
	}

	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// Always true here; Unity reports whether the last move touched the ground.
		/// </summary>
		public bool isGrounded { get { return true; } }
		internal override float LocalRadius { get { return radius; } }

		/// <summary>
		/// Teleports with no collision checks, unlike Unity's Move.
		/// </summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
		public bool SimpleMove(Vector3 speed)
		{
			// Ignores y and adds no gravity, unlike Unity's SimpleMove, which applies gravity.
			transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	// Forces are accepted and not simulated.
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public void AddForce(Vector3 force) { }
		public void AddRelativeForce(Vector3 force) { }
	}

	public static class Physics
	{
		internal static List<Collider> LiveColliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in EngineLoop.SceneObjects())
				foreach (Component c in go.components)
					if (c is Collider col && col.Live) found.Add(col);
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in LiveColliders())
				if (Vector3.Distance(position, c.transform.position) <= radius + c.WorldRadius) found.Add(c);
			return found.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

		// Colliders that hold the ray's origin are not hit, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in LiveColliders())
			{
				Vector3 toCenter = c.transform.position - origin;
				float r = c.WorldRadius;
				if (toCenter.sqrMagnitude <= r * r) continue;
				float along = Vector3.Dot(toCenter, d);
				float miss = toCenter.sqrMagnitude - along * along;
				if (along < 0 || miss > r * r) continue;
				float distance = along - (float)Math.Sqrt(r * r - miss);
				if (distance <= maxDistance && distance < best)
				{
					best = distance;
					hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + d * distance };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
