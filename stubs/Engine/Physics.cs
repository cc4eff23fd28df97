// Stand-in for the engine (not the engine): plain, axis-aligned physics. Every collider is a box
// from its transform; rotation is left out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		/// <summary>
		/// Gives the hit collider's own transform, unlike Unity, which returns the transform of the
		/// attached rigidbody when there is one.
		/// </summary>
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 moveDirection;
	}

	public class Collider : Component
	{
		bool enabled_ = true;
		public bool isTrigger;
		public Vector3 center;
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
		internal virtual Vector3 Half(Vector3 scale) { return scale / 2; }
		internal Vector3 Min { get { return transform.TransformPoint(center) - Half(Abs(transform.lossyScale)); } }
		internal Vector3 Max { get { return transform.TransformPoint(center) + Half(Abs(transform.lossyScale)); } }
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		internal bool live { get { return enabled_ && !destroyed && gameObject.live; } }
		/// <summary>The moving body this collider belongs to: a rigidbody above it, or its own controller.</summary>
		internal Component body { get { return (Component)attachedRigidbody ?? GetComponent<CharacterController>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Half(Vector3 scale) { return Vector3.Scale(size, scale) / 2; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Half(Vector3 scale) { return Vector3.one * radius * Math.Max(scale.x, Math.Max(scale.y, scale.z)); }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override Vector3 Half(Vector3 scale)
		{
			float r = radius * Math.Max(scale.x, scale.z);
			return new Vector3(r, Math.Max(height * scale.y / 2, r), r);
		}
	}

	public class CharacterController : CapsuleCollider
	{
		public CollisionFlags collisionFlags { get; private set; }
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }
		public Vector3 velocity { get; private set; }

		/// <summary>Moves axis by axis, stopping at solid colliders, and sends OnControllerColliderHit.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			// Step offset, slope limit and skin width play no part here, unlike Unity's
			// controller, which climbs low steps and slides along the surfaces it is pushed into.
			Vector3 start = transform.position;
			List<Collider> hits = new List<Collider>();
			collisionFlags = Physics.Sweep(this, motion, hits);
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (Collider c in hits)
				SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = motion.normalized }, SendMessageOptions.DontRequireReceiver);
			return collisionFlags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		public float drag;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		const float eps = 1e-4f;

		internal static void Reset() { ignored.Clear(); ignoredLayers.Clear(); touching.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}
		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			if (ignore) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); }
			else { ignoredLayers.Remove((a, b)); ignoredLayers.Remove((b, a)); }
		}
		static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)); }
		static List<Collider> All() { return Engine.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.live).ToList(); }

		static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, int skipAxis)
		{
			for (int i = 0; i < 3; i++)
				if (i != skipAxis && !(aMin[i] < bMax[i] - eps && aMax[i] > bMin[i] + eps)) return false;
			return true;
		}

		/// <summary>Moves the collider's transform axis by axis, x, y then z, up to the first solid collider.</summary>
		internal static CollisionFlags Sweep(Collider self, Vector3 motion, List<Collider> hits)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> solids = All().Where(c => !c.isTrigger && c.gameObject != self.gameObject && !Ignored(self, c)).ToList();
			// A solid that moved up into the collider from below lifts it on top, as a platform does; one it carries does not.
			foreach (Collider c in solids)
				if (Overlap(self.Min, self.Max, c.Min, c.Max, -1) && self.transform.position.y > c.transform.TransformPoint(c.center).y && !self.transform.Tree().Contains(c.transform))
				{ Vector3 p = self.transform.position; p.y += c.Max.y - self.Min.y; self.transform.position = p; }
			for (int axis = 0; axis < 3; axis++)
			{
				float d = motion[axis];
				if (d == 0) continue;
				Vector3 min = self.Min, max = self.Max;
				Collider hit = null;
				foreach (Collider c in solids)
				{
					Vector3 cMin = c.Min, cMax = c.Max;
					if (!Overlap(min, max, cMin, cMax, axis)) continue;
					if (d > 0 && max[axis] <= cMin[axis] + eps && max[axis] + d > cMin[axis]) { d = Math.Max(0, cMin[axis] - max[axis]); hit = c; }
					if (d < 0 && min[axis] >= cMax[axis] - eps && min[axis] + d < cMax[axis]) { d = Math.Min(0, cMax[axis] - min[axis]); hit = c; }
				}
				Vector3 p = self.transform.position;
				p[axis] += d;
				self.transform.position = p;
				if (hit == null) continue;
				if (!hits.Contains(hit)) hits.Add(hit);
				flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
			}
			return flags;
		}

		/// <summary>One fixed step: rigidbodies fall and move, then trigger events go to both sides.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody r in Engine.Live().SelectMany(g => g.components).OfType<Rigidbody>().ToList())
			{
				if (r.isKinematic || r.destroyed) continue;
				if (r.useGravity) r.velocity += gravity * dt;
				r.velocity *= Math.Max(0, 1 - r.drag * dt);
				Collider own = r.GetComponent<Collider>();
				if (own && !own.isTrigger && own.live)
				{
					Vector3 before = r.transform.position, want = r.velocity * dt;
					Sweep(own, want, new List<Collider>());
					Vector3 moved = r.transform.position - before;
					// Each blocked axis loses all its velocity, with no bounce or friction, unlike
					// Unity, where physic materials shape the response.
					for (int i = 0; i < 3; i++) if (Math.Abs(moved[i] - want[i]) > eps) { Vector3 v = r.velocity; v[i] = 0; r.velocity = v; }
				}
				else r.transform.position += r.velocity * dt;
			}
			List<Collider> all = All();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Pairs without a trigger are skipped, and no OnCollision messages are ever
					// sent here, unlike Unity, which reports solid contacts involving a rigidbody
					// through OnCollisionEnter, Stay and Exit.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || Ignored(a, b)) continue;
					Component ba = a.body, bb = b.body;
					if ((ba == null && bb == null) || (ba != null && ba == bb)) continue;
					if (Overlap(a.Min, a.Max, b.Min, b.Max, -1)) now.Add((a, b));
				}
			foreach (var p in now) Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching) if (!now.Contains(p) && p.Item1.live && p.Item2.live) Tell(p, "OnTriggerExit");
			touching = now;
		}

		static void Tell((Collider a, Collider b) p, string message)
		{
			if (p.a.live && p.b.live) p.a.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
			if (p.a.live && p.b.live) p.b.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The nearest collider along the ray, of any length, triggers too, leaving out any that holds the origin
		/// and the Ignore Raycast layer (2).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in All())
			{
				if (c.gameObject.layer == 2) continue;
				Vector3 min = c.Min, max = c.Max;
				if ((origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y && origin.z >= min.z && origin.z <= max.z)) continue;
				float near = 0, far = float.MaxValue;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(dir[i]) < 1e-8f) { miss = origin[i] < min[i] || origin[i] > max[i]; continue; }
					float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near > best) continue;
				best = near;
				hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}
}
