// Unity engine stand-in: colliders, CharacterController, Rigidbody and Physics over a flat ground plane at y=0 (no physics engine).
using System;

namespace UnityEngine {
	public static class Physics {
		// the ground plane y=0 on which the track data lies
		internal const float groundY = 0f;

		// hits the ground plane when the ray points down from above it and reaches it within maxDistance
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 o = ray.origin, d = ray.direction;
			if (d.y >= 0f || o.y < groundY) return false;
			float dist = (o.y - groundY) / -d.y;
			if (dist > maxDistance) return false;
			hitInfo.point = new Vector3(o.x + d.x * dist, groundY, o.z + d.z * dist);
			return true;
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

		// a move from..to that goes into an enabled trigger box (from outside it) sends OnTriggerEnter to both objects
		internal static void EnterTriggers(Collider mover, Vector3 from, Vector3 to) {
			foreach (GameObject go in Engine.SceneObjects(false)) {
				if (go == mover.gameObject) continue;
				foreach (Component c in go.m_Components.ToArray()) {
					BoxCollider box = c as BoxCollider;
					if (box == null || box.m_Destroyed || !box.enabled || !box.isTrigger) continue;
					Transform t = box.transform;
					Vector3 half = box.size * 0.5f;
					Vector3 p0 = t.InverseTransformPoint(from) - box.center;
					Vector3 p1 = t.InverseTransformPoint(to) - box.center;
					if (Inside(p0, half) || !SegmentHitsBox(p0, p1, half)) continue;
					mover.gameObject.SendMessage("OnTriggerEnter", box, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("OnTriggerEnter", mover, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		static bool Inside(Vector3 p, Vector3 half) {
			return Math.Abs(p.x) <= half.x && Math.Abs(p.y) <= half.y && Math.Abs(p.z) <= half.z;
		}

		// slab test of the segment p0..p1 against the box -half..half
		static bool SegmentHitsBox(Vector3 p0, Vector3 p1, Vector3 half) {
			float[] a3 = { p0.x, p0.y, p0.z }, b3 = { p1.x, p1.y, p1.z }, h3 = { half.x, half.y, half.z };
			float t0 = 0f, t1 = 1f;
			for (int i = 0; i < 3; i++) {
				float a = a3[i], d = b3[i] - a3[i], h = h3[i];
				if (Math.Abs(d) < 1e-6f) {
					if (Math.Abs(a) > h) return false;
					continue;
				}
				float ta = (-h - a) / d, tb = (h - a) / d;
				if (ta > tb) { float x = ta; ta = tb; tb = x; }
				if (ta > t0) t0 = ta;
				if (tb < t1) t1 = tb;
				if (t0 > t1) return false;
			}
			return true;
		}
	}

	public class Collider : Component {
		bool m_Enabled = true;
		bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
	}

	public sealed class BoxCollider : Collider {
		Vector3 m_Center = Vector3.zero;
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
	}

	public sealed class WheelCollider : Collider {
		// the wheel touches the ground plane
		public bool isGrounded { get { return transform.position.y <= Physics.groundY; } }
	}

	// moves its transform; the ground plane y=0 stops a downward move
	public sealed class CharacterController : Collider {
		Vector3 m_Velocity = Vector3.zero;
		bool m_IsGrounded;
		bool m_DetectCollisions = true;

		public Vector3 velocity { get { return m_Velocity; } }
		public bool isGrounded { get { return m_IsGrounded; } }
		public bool detectCollisions { get { return m_DetectCollisions; } set { m_DetectCollisions = value; } }

		public void Move(Vector3 motion) {
			Transform t = transform;
			Vector3 from = t.position;
			Vector3 to = from + motion;
			// a move cannot go down through the ground
			float floor = Math.Min(from.y, Physics.groundY);
			if (to.y < floor) to.y = floor;
			t.position = to;
			m_IsGrounded = to.y <= Physics.groundY;
			float dt = Time.deltaTime;
			m_Velocity = dt > 0f ? (to - from) * (1f / dt) : Vector3.zero;
			if (enabled) Physics.EnterTriggers(this, from, to);
		}
	}

	// what a CharacterController touched during a move (no move touches anything here)
	public class ControllerColliderHit {
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal Rigidbody m_Rigidbody;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } }
		public Rigidbody rigidbody { get { return m_Rigidbody; } }
	}

	// keeps a velocity that forces change; FixedUpdate moves the transform by it
	public sealed class Rigidbody : Component {
		float m_Mass = 1f;
		Vector3 m_Velocity = Vector3.zero;
		float m_AngularDrag = 0.05f;

		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode) {
			if (m_Mass <= 0f) return;
			if (mode == ForceMode.Impulse) {
				m_Velocity += force * (1f / m_Mass);
			} else {
				m_Velocity += force * (Time.deltaTime / m_Mass);
			}
		}

		// only the linear part: no rotation is simulated
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

		// called by the engine each physics step
		void FixedUpdate() {
			transform.position = transform.position + m_Velocity * Time.deltaTime;
		}
	}
}
