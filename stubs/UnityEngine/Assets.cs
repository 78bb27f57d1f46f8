// Unity engine stand-in: asset types (TextAsset with real text; AudioClip, Texture, Material, Sprite, Font... are blank placeholders).
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		internal byte[] m_Bytes = new byte[0];

		public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }

		public byte[] bytes { get { return m_Bytes; } }
	}

	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
	}

	public class Sprite : Object {
		Texture2D m_Texture;

		public Texture2D texture { get { return m_Texture ?? (m_Texture = new Texture2D { name = name }); } }
	}

	public class Font : Object {
		// no glyph atlas here: nothing to prepare
		public void RequestCharactersInTexture(string characters, int size) { }
	}

	public class RuntimeAnimatorController : Object {
	}
}
