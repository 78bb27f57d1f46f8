using UnityEngine;

/// <summary>
/// Empty behaviour; both Start and Update do nothing.
/// </summary>
public class CoverScreen : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
