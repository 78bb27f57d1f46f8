// Unity engine stand-in: the UnityEngine.UI components that src/ names (Button, RawImage, Text).
namespace UnityEngine.UI {
	public class Button : MonoBehaviour { }

	public class RawImage : MonoBehaviour { }

	public class Text : MonoBehaviour {
		string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value; } }
	}
}
