using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class SkidTrail : MonoBehaviour
    {
        [SerializeField] private float m_PersistTime;     // how long the skidmarks remain before being removed - this is handled by a coroutine, not the particle system itself.


        private IEnumerator Start()
        {
            // Checks every frame whether the trail has been detached.
            while (true)
            {
                yield return null;
                // The grandparent is gone once the trail is cut loose from the wheel. From then
                // on, destruction is scheduled after m_PersistTime.
                if (transform.parent.parent == null)
                {
                    Destroy(gameObject,m_PersistTime);
                }
            }
        }
    }
}
