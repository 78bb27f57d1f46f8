using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
        public AudioClip[] extinguishSounds;           // an array of sounds to choose from when the fire goes out.

        // Use this for initialization
        private void Start()
        {
            // The int overload of Random.Range excludes the upper bound, so any clip can be
            // picked. An empty array makes this index throw.
            GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
            GetComponent<AudioSource>().Play();
        }
    }
}
