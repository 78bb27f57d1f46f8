// Unity engine stand-in: built-in components without physics (Camera, AudioSource, Animator, renderers, Mesh, particles, TextMesh).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		// every Camera made, in order; Camera.main falls back to the first enabled one
		static readonly List<Camera> s_All = new List<Camera>();

		float m_FieldOfView = 60f;
		float m_Aspect;
		bool m_AspectSet;
		float m_OrthographicSize = 5f;
		DepthTextureMode m_DepthTextureMode = DepthTextureMode.None;

		public Camera() { s_All.Add(this); }

		// the camera on the object tagged "MainCamera", else the first enabled camera
		public static Camera main {
			get {
				s_All.RemoveAll(c => c == null);
				// Unity's Camera.main gives only an enabled camera tagged MainCamera, and
				// otherwise null; this stub also returns a disabled tagged camera, and falls back
				// to the first enabled camera of any tag.
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				if (tagged != null) {
					Camera cam = tagged.GetComponent<Camera>();
					if (cam != null) return cam;
				}
				foreach (Camera c in s_All) {
					if (c.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }

		// the screen's width/height unless set
		public float aspect {
			get { return m_AspectSet ? m_Aspect : (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); }
			set { m_Aspect = value; m_AspectSet = true; }
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

		public DepthTextureMode depthTextureMode { get { return m_DepthTextureMode; } set { m_DepthTextureMode = value; } }

		// half the view's height at distance 1
		float HalfHeight() { return (float)Math.Tan(m_FieldOfView * 0.5 * Math.PI / 180.0); }

		// perspective projection: x, y in pixels over Screen.width/height, z the distance along the view direction
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (p.z == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			float h = HalfHeight() * p.z;
			float w = h * aspect;
			return new Vector3((p.x / w * 0.5f + 0.5f) * Screen.width, (p.y / h * 0.5f + 0.5f) * Screen.height, p.z);
		}

		// the inverse of WorldToScreenPoint: z is the distance from the camera along its view direction
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float h = HalfHeight() * position.z;
			float w = h * aspect;
			float sx = Screen.width > 0 ? position.x / Screen.width : 0.5f;
			float sy = Screen.height > 0 ? position.y / Screen.height : 0.5f;
			Vector3 p = new Vector3((sx * 2f - 1f) * w, (sy * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	// no sound is made; Play/Stop keep the playing state
	public sealed class AudioSource : Behaviour {
		AudioClip m_Clip;
		bool m_Mute;
		float m_Volume = 1f;
		bool m_IsPlaying;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return m_IsPlaying; } }

		public void Play() { m_IsPlaying = true; }
		public void Stop() { m_IsPlaying = false; }

		/// <summary>
		/// An empty body in this stub; Unity makes a temporary object that plays the clip at that
		/// point and then destroys itself.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class Animator : Behaviour {
		RuntimeAnimatorController m_Controller;

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
	}

	public class Renderer : Component {
		Material[] m_Materials = new Material[0];

		public Material sharedMaterial {
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set {
				Material[] m = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone();
				m[0] = value;
				m_Materials = m;
			}
		}

		/// <summary>
		/// Both give the shared first material here, whereas Unity's material getter hands out a
		/// copy of the material for this renderer alone.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		// as in Unity, the getter hands out a copy of the array
		public Material[] materials {
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer {
		Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public sealed class MeshFilter : Component {
		Mesh m_Mesh;

		/// <summary>
		/// The getter gives the stored mesh, possibly null; Unity's MeshFilter.mesh makes a copy of
		/// a shared mesh, or a new mesh when none is set.
		/// </summary>
		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public sealed class Mesh : Object {
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];
		Vector2[] m_Uv = new Vector2[0];
		Color[] m_Colors = new Color[0];

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); } }

		public void Clear() {
			m_Vertices = new Vector3[0];
			m_Triangles = new int[0];
			m_Uv = new Vector2[0];
			m_Colors = new Color[0];
		}
	}

	// no particles are drawn; Play/Clear keep the state
	public sealed class ParticleSystem : Component {
		float m_StartLifetime = 5f;
		float m_StartSize = 1f;
		float m_StartSpeed = 5f;
		bool m_IsPlaying;

		public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public float startSpeed { get { return m_StartSpeed; } set { m_StartSpeed = value; } }
		public bool isPlaying { get { return m_IsPlaying; } }

		public void Play() { m_IsPlaying = true; }
		public void Clear() { }
	}

	public sealed class ParticleEmitter : Component { }

	public sealed class TextMesh : Component {
		string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value; } }
	}
}
