// Unity engine stand-in: colliders, CharacterController, Rigidbody and Physics over a flat ground plane at y=0 (no physics engine).
using System;

namespace UnityEngine {
	public static class Physics {
		// the ground plane y=0 on which the track data lies
		internal const float groundY = 0f;
		// a CharacterController stands on the ground plane as a circle of this radius
		internal const float controllerRadius = 1f;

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

		// a move from..to on the ground plane that runs into another enabled CharacterController or a rail (an enabled
		// solid BoxCollider tagged WMZ_Rail) stops where it reaches it; the mover gets OnControllerColliderHit with
		// that collider and the point touched, and the rest of the move slides along it
		internal static Vector3 Collide(CharacterController mover, Vector3 from, Vector3 to, int slides) {
			Collider hit = null;
			float first = 1f;
			foreach (GameObject go in Engine.SceneObjects(false)) {
				if (go == mover.gameObject) continue;
				foreach (Component c in go.m_Components) {
					Collider other = c as Collider;
					if (other == null || other.m_Destroyed || !other.enabled || other.isTrigger) continue;
					float at = Reach(other, from, to);
					if (at < first) {
						hit = other;
						first = at;
					}
				}
			}
			if (hit == null) return to;
			// it stops a hair off what it reached
			Vector3 normal;
			Vector3 stop = Vector3.Lerp(from, to, first);
			Gap(hit, stop, out normal);
			stop += normal * 0.01f;
			ControllerColliderHit info = new ControllerColliderHit();
			info.m_Collider = hit;
			info.m_Point = stop - normal * controllerRadius;
			mover.gameObject.SendMessage("OnControllerColliderHit", info, SendMessageOptions.DontRequireReceiver);
			Vector3 rest = to - stop;
			rest -= normal * Vector3.Dot(rest, normal);
			return slides > 0 ? Collide(mover, stop, stop + rest, slides - 1) : stop;
		}

		// how far (0..1) a move from..to goes before it comes within reach of other, when it ends within reach and
		// closer than it started; 2 when it does not
		static float Reach(Collider other, Vector3 from, Vector3 to) {
			Vector3 normal;
			float end = Gap(other, to, out normal);
			if (end >= 0f) return 2f;
			float start = Gap(other, from, out normal);
			if (end >= start) return 2f;
			if (start <= 0f) return 0f;
			float outside = 0f, inside = 1f;
			for (int i = 0; i < 12; i++) {
				float mid = (outside + inside) * 0.5f;
				if (Gap(other, Vector3.Lerp(from, to, mid), out normal) > 0f) outside = mid; else inside = mid;
			}
			return outside;
		}

		// how far q is on the ground plane from touching other: another controller (a circle of the same radius) or a
		// rail (the footprint of its box); less than 0 within reach, infinite for anything else; normal points to q
		static float Gap(Collider other, Vector3 q, out Vector3 normal) {
			Vector3 near = other.transform.position;
			float reach = 2f * controllerRadius;
			BoxCollider box = other as BoxCollider;
			if (box != null && other.gameObject.tag == "WMZ_Rail") {
				Transform t = box.transform;
				Vector3 p = t.InverseTransformPoint(q) - box.center, half = box.size * 0.5f;
				near = t.TransformPoint(box.center + new Vector3(Mathf.Clamp(p.x, -half.x, half.x), p.y, Mathf.Clamp(p.z, -half.z, half.z)));
				reach = controllerRadius;
			} else if (!(other is CharacterController)) {
				normal = Vector3.zero;
				return float.PositiveInfinity;
			}
			normal = new Vector3(q.x - near.x, 0f, q.z - near.z);
			float gap = normal.magnitude - reach;
			normal.Normalize();
			return gap;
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

	// moves its transform; the ground plane y=0 stops a downward move, and another enabled controller or a rail
	// stops a move that runs into it (Physics.Collide)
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
			if (enabled) to = Physics.Collide(this, from, to, 1);
			t.position = to;
			m_IsGrounded = to.y <= Physics.groundY;
			float dt = Time.deltaTime;
			m_Velocity = dt > 0f ? (to - from) * (1f / dt) : Vector3.zero;
			if (enabled) Physics.EnterTriggers(this, from, to);
		}
	}

	// what a CharacterController touched during a move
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
