using UnityEngine;

namespace UnityStandardAssets.Effects
{
    /// <summary>
    /// Scales every child particle system once, at start, by one factor.
    /// </summary>
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of particles
        public float multiplier = 1;


        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime moves only halfway toward the multiplier. For example, a multiplier of
                // 3 gives Lerp(3, 1, 0.5) = 2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f); // make sure startlifetime is increased by a smaller amount
                // Clear drops particles already emitted, so after Play every particle uses the
                // scaled values.
                system.Clear();
                system.Play();
            }
        }
    }
}
