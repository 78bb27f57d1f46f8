using UnityEngine;

public class DriftBtn : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
	
    /// <summary>
    /// Drift stays on only while the button is held.
    /// </summary>
    public void OnButtonDown()
    {
        RacingUI.instance.bDrift = true;
    }

    public void OnButtonnUp()
    {
        RacingUI.instance.bDrift = false;
    }
}
