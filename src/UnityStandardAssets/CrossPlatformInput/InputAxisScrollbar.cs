/*
 * Forwards a UI scrollbar's value to the cross-platform input axis named by axis.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : MonoBehaviour
    {
        public string axis;
        
        // Update is called once per frame
        private void Update()
        {
            
        }

        public void HandleInput(float value)
        {
            // This maps the range 0..1 to -1..1, so 0.5 gives 0 and 1 gives 1.
            CrossPlatformInputManager.SetAxis(axis, value*2f - 1f);
        }
    }
}
