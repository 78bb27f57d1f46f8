using UnityEngine;

public class CoverUICamera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        UICamera uicamer = UICamera.FindCameraForLayer(LayerMask.NameToLayer("UI"));
        
        ToolsUtil.debugLog("uicamera =" + uicamer.name);
        // Forces the UI camera to a 1:1 aspect. Needs a UICamera on the UI layer.
        uicamer.GetComponent<Camera>().aspect = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
