/*
 * Removes the MeshRenderer and MeshFilter from its own GameObject when Start runs, so nothing is
 * drawn for it in play, while any other components on it stay in place.
 */
using UnityEngine;

public class QuaterPipeTrigger : MonoBehaviour {

    public float m_fMinVelocityZ = 0.0f;
    public float m_fMinVelocityY = 0.0f;

    void Start()
    {
        ToolsUtil.debugLog("@#$ QuaterPipeTrigger.cs Start() ");
        var rb = gameObject;
        var mr = rb.GetComponent<MeshRenderer>();
        var mf = rb.GetComponent<MeshFilter>();
        // Each component is removed only when present, and DestroyImmediate removes it at once
        // rather than at the end of the frame.
        if (mr != null) GameObject.DestroyImmediate(mr);
        if (mf != null) GameObject.DestroyImmediate(mf);
        ToolsUtil.debugLog("@#$ QuaterPipeTrigger.cs Start() end");
    }
}
