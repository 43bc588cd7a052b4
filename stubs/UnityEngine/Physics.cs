// Stands in for the Unity engine: a plain Rigidbody (integrates forces and velocity each fixed step, sends trigger
// messages on overlapping bounds, no collisions),
// colliders with bounds, and raycasts against the scene's box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody : Component {
	public Vector3 velocity;
	/// <summary>
	/// angularDrag, interpolation and collisionDetectionMode have no effect here, and nothing
	/// rotates the body, unlike in Unity.
	/// </summary>
	public float mass = 1f, drag, angularDrag = 0.05f;
	public bool useGravity = true, isKinematic;
	public RigidbodyConstraints constraints;
	public RigidbodyInterpolation interpolation;
	public CollisionDetectionMode collisionDetectionMode;
	Vector3 mAcceleration, mVelocityChange;

	public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
	public void AddForce(Vector3 force, ForceMode mode) {
		switch (mode) {
			case ForceMode.Force: mAcceleration += force / mass; break;
			case ForceMode.Acceleration: mAcceleration += force; break;
			case ForceMode.Impulse: mVelocityChange += force / mass; break;
			default: mVelocityChange += force; break;
		}
	}

	/// <summary>One physics step: forces and gravity into velocity, drag, frozen axes, then velocity into position.</summary>
	void FixedUpdate() {
		float dt = Time.fixedDeltaTime * Time.timeScale;
		if (!isKinematic) {
			// Gravity is fixed at 9.81 downward here, where Unity uses Physics.gravity (that value
			// by default).
			if (useGravity) mAcceleration += new Vector3(0, -9.81f, 0);
			velocity = (velocity + mAcceleration * dt + mVelocityChange) * Mathf.Clamp01(1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if (velocity != Vector3.zero) transform.position += velocity * dt;
		}
		mAcceleration = mVelocityChange = Vector3.zero;
		Touch();
	}

	// Trigger messages: this body's colliders (its own and its children's) against the trigger colliders, by bounds overlap.
	readonly HashSet<(Collider, Collider)> mTouching = new HashSet<(Collider, Collider)>();
	void Touch() {
		var now = new HashSet<(Collider, Collider)>();
		Object[] all = Object.FindObjectsOfType(typeof(Collider)) ?? new Object[0];
		foreach (Collider mine in GetComponentsInChildren<Collider>())
			if (mine.enabled && !mine.isTrigger)
				foreach (Object o in all)
					if (o is Collider t && t.enabled && t.isTrigger && Overlap(t.bounds, mine.bounds)) now.Add((mine, t));
		// No OnTriggerStay is sent here; Unity sends it every physics step while a pair keeps
		// overlapping.
		foreach (var p in now)
			if (!mTouching.Contains(p)) { p.Item2.gameObject.SendMessage("OnTriggerEnter", p.Item1); p.Item1.gameObject.SendMessage("OnTriggerEnter", p.Item2); }
		foreach (var p in mTouching)
			if (!now.Contains(p) && p.Item1 && p.Item2) { p.Item2.gameObject.SendMessage("OnTriggerExit", p.Item1); p.Item1.gameObject.SendMessage("OnTriggerExit", p.Item2); }
		mTouching.Clear();
		mTouching.UnionWith(now);
	}
	static bool Overlap(Bounds a, Bounds b) {
		for (int k = 0; k < 3; k++) if (a.min[k] > b.max[k] || b.min[k] > a.max[k]) return false;
		return true;
	}
}

public class Collider : Component {
	public bool enabled = true, isTrigger;
	/// <summary>World-space bounds; a bare collider has none beyond its position.</summary>
	public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
}

public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	/// <summary>The world box around the collider's eight transformed corners.</summary>
	public override Bounds bounds {
		get {
			Vector3 mn = Vector3.one * float.MaxValue, mx = -mn;
			for (int i = 0; i < 8; i++) {
				Vector3 h = size * 0.5f, p = transform.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z));
				for (int k = 0; k < 3; k++) { mn[k] = Math.Min(mn[k], p[k]); mx[k] = Math.Max(mx[k], p[k]); }
			}
			return new Bounds((mn + mx) * 0.5f, mx - mn);
		}
	}

	/// <summary>Ray against this box in its own space; a ray starting inside does not hit.</summary>
	internal bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit) {
		hit = default;
		Vector3 lo = transform.InverseTransformPoint(origin), ld = transform.InverseTransformPoint(origin + dir) - lo;
		Vector3 mn = center - size * 0.5f, mx = center + size * 0.5f, n = Vector3.zero;
		float t0 = 0, t1 = maxDistance; int axis = -1;
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(ld[i]) < 1e-9f) { if (lo[i] < mn[i] || lo[i] > mx[i]) return false; continue; }
			float a = (mn[i] - lo[i]) / ld[i], b = (mx[i] - lo[i]) / ld[i], s = -1;
			if (a > b) { (a, b) = (b, a); s = 1; }
			if (a > t0) { t0 = a; axis = i; n = Vector3.zero; n[i] = s; }
			if (b < t1) t1 = b;
			if (t0 > t1) return false;
		}
		if (axis < 0) return false;
		hit = new RaycastHit { point = origin + dir * t0, normal = transform.TransformDirection(n), distance = t0, collider = this };
		return true;
	}
}

public class SphereCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;
	/// <summary>
	/// The radius is not scaled with the transform here, while Unity scales it by the largest axis
	/// of the lossy scale.
	/// </summary>
	public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f);
}

/// <summary>
/// A mesh collider here has no shape: its bounds are a point at its position.
/// </summary>
public class MeshCollider : Collider { }

public struct ContactPoint {
	public Vector3 point, normal;
}

public class Collision {
	public Collider collider;
	public ContactPoint[] contacts = new ContactPoint[0];
	public GameObject gameObject => collider ? collider.gameObject : null;
}

public struct RaycastHit {
	public Vector3 point, normal;
	public float distance;
	public Collider collider;
	public Transform transform => collider ? collider.transform : null;
}

public static class Physics {
	/// <summary>The nearest hit among the enabled box colliders on the layers of layerMask.</summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = -5) {
		hitInfo = default;
		RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
		foreach (RaycastHit h in hits) if ((object)hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
		return hits.Length > 0;
	}
	/// <summary>
	/// Only box colliders are tested here; Unity's raycasts also hit sphere, mesh and other
	/// colliders.
	/// </summary>
	public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = -5) {
		List<RaycastHit> hits = new List<RaycastHit>();
		Vector3 dir = direction.normalized;
		if (dir == Vector3.zero) return hits.ToArray();
		foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)) ?? new Object[0]) {
			BoxCollider b = o as BoxCollider;
			if (b && b.enabled && (layerMask & (1 << b.gameObject.layer)) != 0 && b.Raycast(origin, dir, distance, out RaycastHit h)) hits.Add(h);
		}
		return hits.ToArray();
	}
}
