using UnityEngine;

public class AnimationControl : MonoBehaviour
{
		public UITexture sprite;

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Copies the SpriteRenderer's current texture into the NGUI texture every frame,
				// so an animated sprite shows in the UI.
				sprite.mainTexture = gameObject.GetComponent<SpriteRenderer> ().sprite.texture;
		}
}
