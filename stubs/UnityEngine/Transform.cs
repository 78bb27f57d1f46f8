// Unity engine stand-in: Transform (hierarchy, local and world pose, space conversions, Find/GetChild).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		// --- local pose

		public Vector3 localPosition {
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation {
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale {
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles {
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		// --- world pose

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// This stub makes lossyScale internal, while Unity's lossyScale is public.
		/// </summary>
		internal Vector3 lossyScale {
			get {
				Vector3 s = m_LocalScale;
				for (Transform p = m_Parent; p != null; p = p.m_Parent) s = Mul(s, p.m_LocalScale);
				return s;
			}
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
			set { rotation = FromToRotation(Vector3.up, value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
			set { rotation = FromToRotation(Vector3.right, value); }
		}

		// --- hierarchy

		public Transform parent {
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (newParent == m_Parent) return;
			for (Transform p = newParent; p != null; p = p.m_Parent)
				if (p == this) throw new InvalidOperationException("A transform cannot be its own ancestor");
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = m_GameObject.activeInHierarchy;
			bool wasInScene = m_GameObject.inScene;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else Engine.RootRemoved(m_GameObject);
			m_Parent = newParent;
			if (m_Parent != null) m_Parent.m_Children.Add(this);
			else Engine.RootAdded(m_GameObject);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool isActive = m_GameObject.activeInHierarchy;
			if (wasInScene && m_GameObject.inScene && wasActive != isActive) Engine.ActiveChanged(m_GameObject, isActive);
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) {
			if (index < 0) throw new UnityException("Transform child out of bounds");
			if (index >= m_Children.Count) {
				// Past the last child, a placeholder object gets blank children named Child0,
				// Child1 and so on up to the index instead of an error, unlike Unity, which throws
				// for any index out of range.
				if (!m_GameObject.m_Placeholder) throw new UnityException("Transform child out of bounds");
				while (m_Children.Count <= index) Engine.MakeBlankChild(this, "Child" + m_Children.Count);
			}
			return m_Children[index];
		}

		// a direct child by name, or a path "a/b" down through children (inactive ones too)
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.m_GameObject.name == part) { next = c; break; }
				if (next == null) {
					// On a placeholder object a missing path part is created as a blank child, so
					// Find does not return null there, unlike Unity, which returns null when no
					// child matches.
					if (!t.m_GameObject.m_Placeholder) return null;
					next = Engine.MakeBlankChild(t, part);
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		// --- space conversions

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 q = m_LocalPosition + m_LocalRotation * Mul(m_LocalScale, p);
			return m_Parent == null ? q : m_Parent.TransformPoint(q);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 r = Quaternion.Inverse(m_LocalRotation) * (q - m_LocalPosition);
			return new Vector3(Div(r.x, m_LocalScale.x), Div(r.y, m_LocalScale.y), Div(r.z, m_LocalScale.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }

		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

		// --- motion

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir.magnitude < 1e-6f) return;
			rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		// --- helpers

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// the shortest rotation taking direction 'from' to direction 'to'
		internal static Quaternion FromToRotation(Vector3 from, Vector3 to) {
			Vector3 a = from.normalized, b = to.normalized;
			float d = a.x * b.x + a.y * b.y + a.z * b.z;
			d = Math.Max(-1f, Math.Min(1f, d));
			Vector3 axis = Vector3.Cross(a, b);
			if (axis.magnitude < 1e-6f) {
				if (d > 0) return Quaternion.identity;
				axis = Vector3.Cross(a, Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
			}
			return Quaternion.AngleAxis((float)(Math.Acos(d) * 180.0 / Math.PI), axis.normalized);
		}
	}
}
