/*
 * On Start, makes the attached camera render a depth texture, unless a depth texture mode is
 * already set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
    void Start(){
        Set();
    }

    private void Set()
    {
        if(GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
        {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
