// Stand-in for the Unity engine's physics (not the real engine): Physics.Raycast against the enabled colliders
// of active objects (box, sphere, and mesh by its bounds), nearest hit first; Rigidbody integrates forces,
// gravity, drag and constraints each frame into its transform. There is no contact solving: collision
// messages (OnCollisionEnter with a Collision) are delivered only where the host sends them. Joints hold data.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 2;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

		/// <summary>The nearest enabled collider of an active object (not on the Ignore Raycast layer) that the
		/// ray enters within maxDistance; a collider the ray starts inside is not hit, as in Unity.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				var c = (Collider)o;
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || c.gameObject.layer == IgnoreRaycastLayer) continue;
				if (c.Intersect(ray, out RaycastHit h) && h.distance <= maxDistance && (!found || h.distance < hitInfo.distance))
				{
					hitInfo = h; found = true;
				}
			}
			return found;
		}

		/// <summary>Slab test of a ray against an axis-aligned box (entry only); tEnter and the entered face's normal.</summary>
		internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
		{
			tEnter = float.NegativeInfinity; normal = Vector3.zero;
			float tExit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				float sign = -1f;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
				if (t1 > tEnter) { tEnter = t1; normal = Vector3.zero; normal[i] = sign; }
				if (t2 < tExit) tExit = t2;
				if (tEnter > tExit) return false;
			}
			return tEnter >= 0f;
		}
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
		public float staticFriction { get; set; } = 0.6f;
		public float dynamicFriction { get; set; } = 0.6f;
		public float bounciness { get; set; }
	}

	public abstract class Collider : Component
	{
		PhysicMaterial m_Material;

		public bool enabled { get; set; } = true;
		/// <summary>The collider's own material (a default one is made on first use).</summary>
		public PhysicMaterial material
		{
			get { if (m_Material == null) m_Material = new PhysicMaterial("Default (Instance)"); return m_Material; }
			set => m_Material = value;
		}

		/// <summary>World hit of the ray with this collider's shape (the ray's entry point).</summary>
		internal abstract bool Intersect(Ray ray, out RaycastHit hit);

		/// <summary>Ray against a box given in the transform's local space, answered in world space.</summary>
		internal bool IntersectLocalBox(Ray ray, Vector3 center, Vector3 size, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Matrix4x4 w2l = transform.worldToLocalMatrix, l2w = transform.localToWorldMatrix;
			Vector3 o = w2l.MultiplyPoint(ray.origin), d = w2l.MultiplyVector(ray.direction);
			Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
			if (!Physics.RayBox(o, d, center - half, center + half, out float t, out Vector3 n)) return false;
			Vector3 p = l2w.MultiplyPoint(o + d * t);
			hit = new RaycastHit { collider = this, point = p, normal = l2w.MultiplyVector(n).normalized, distance = (p - ray.origin).magnitude };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 m_Center, m_Size;
		bool m_Fitted;

		/// <summary>As Unity sizes a new box to the mesh: the bounds of the MeshFilter's mesh, else a unit box.</summary>
		void Fit()
		{
			if (m_Fitted) return;
			m_Fitted = true;
			var mf = gameObject != null ? GetComponent<MeshFilter>() : null;
			Mesh mesh = mf != null ? mf.sharedMesh : null;
			if (mesh != null) { m_Center = mesh.bounds.center; m_Size = mesh.bounds.size; }
			else m_Size = Vector3.one;
		}

		public Vector3 center { get { Fit(); return m_Center; } set { Fit(); m_Center = value; } }
		public Vector3 size { get { Fit(); return m_Size; } set { Fit(); m_Size = value; } }

		internal override bool Intersect(Ray ray, out RaycastHit hit) => IntersectLocalBox(ray, center, size, out hit);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		/// <summary>A world sphere: the center through the transform, the radius by the largest lossy scale.</summary>
		internal override bool Intersect(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Matrix4x4 l2w = transform.localToWorldMatrix;
			Vector3 c = l2w.MultiplyPoint(center);
			float s = Mathf.Max(l2w.MultiplyVector(Vector3.right).magnitude,
				Mathf.Max(l2w.MultiplyVector(Vector3.up).magnitude, l2w.MultiplyVector(Vector3.forward).magnitude));
			float r = Mathf.Abs(radius) * s;
			Vector3 d = ray.direction.normalized, oc = ray.origin - c;
			float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r;
			if (q < 0f) return false; // starts inside
			float disc = b * b - q;
			if (disc < 0f || b > 0f) return false;
			float t = -b - Mathf.Sqrt(disc);
			Vector3 p = ray.origin + d * t;
			hit = new RaycastHit { collider = this, point = p, normal = (p - c).normalized, distance = t };
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		Mesh m_Mesh;
		/// <summary>The mesh, by default the MeshFilter's (as Unity assigns it when the collider is added).</summary>
		public Mesh sharedMesh
		{
			get
			{
				if (m_Mesh == null && gameObject != null) { var mf = GetComponent<MeshFilter>(); if (mf != null) m_Mesh = mf.sharedMesh; }
				return m_Mesh;
			}
			set => m_Mesh = value;
		}

		/// <summary>Hit test by the mesh's bounds.</summary>
		internal override bool Intersect(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Mesh m = sharedMesh;
			return m != null && IntersectLocalBox(ray, m.bounds.center, m.bounds.size, out hit);
		}
	}

	public class Rigidbody : Component
	{
		Vector3 m_Velocity, m_AngularVelocity, m_Force, m_Torque;
		bool m_Sleeping;

		public Vector3 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping = false; } }
		/// <summary>Radians per second.</summary>
		public Vector3 angularVelocity { get => m_AngularVelocity; set { m_AngularVelocity = value; m_Sleeping = false; } }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float maxAngularVelocity { get; set; } = 7f;
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

		/// <summary>Force and Acceleration act over the next frame; Impulse and VelocityChange at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			m_Sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: m_Force += force; break;
				case ForceMode.Acceleration: m_Force += force * mass; break;
				case ForceMode.Impulse: m_Velocity += force / mass; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
		}

		/// <summary>Torque over the next frame; the inertia is taken as the mass about every axis (no shape).</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			m_Sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: m_Torque += torque; break;
				case ForceMode.Acceleration: m_Torque += torque * mass; break;
				case ForceMode.Impulse: m_AngularVelocity += torque / mass; break;
				case ForceMode.VelocityChange: m_AngularVelocity += torque; break;
			}
		}
		public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));

		/// <summary>Stops the body until WakeUp, a force or a velocity set.</summary>
		public void Sleep() { m_Sleeping = true; m_Velocity = m_AngularVelocity = m_Force = m_Torque = Vector3.zero; }
		public void WakeUp() => m_Sleeping = false;

		protected internal override void EngineFrame(float dt)
		{
			if (isKinematic || m_Sleeping) { m_Force = m_Torque = Vector3.zero; return; }
			float m = mass > 0f ? mass : 1f;
			Vector3 acc = m_Force / m + (useGravity ? Physics.gravity : Vector3.zero);
			m_Velocity = (m_Velocity + acc * dt) * Mathf.Clamp01(1f - drag * dt);
			m_AngularVelocity = (m_AngularVelocity + m_Torque / m * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			m_Force = m_Torque = Vector3.zero;
			var c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) m_Velocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) m_Velocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) m_Velocity.z = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) m_AngularVelocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) m_AngularVelocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) m_AngularVelocity.z = 0f;
			if (m_AngularVelocity.magnitude > maxAngularVelocity) m_AngularVelocity = m_AngularVelocity.normalized * maxAngularVelocity;
			if (m_Velocity != Vector3.zero) transform.position += m_Velocity * dt;
			float w = m_AngularVelocity.magnitude;
			if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity / w) * transform.rotation;
		}
	}

	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
	}

	public class HingeJoint : Joint { }

	public class FixedJoint : Joint { }

	/// <summary>What OnCollisionEnter/Stay/Exit receive; the host builds it when it sends a collision.</summary>
	public class Collision
	{
		public Collision(Collider collider) : this(collider, Vector3.zero) { }
		public Collision(Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider; this.relativeVelocity = relativeVelocity;
		}
		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
	}
}
