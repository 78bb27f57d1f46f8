/*
 * Writes this button's steer value into the racing UI while held, and raises the drift flag after
 * a hold longer than 0.4 seconds.
 */
using UnityEngine;

public class SteerButton : MonoBehaviour
{
    public int nLRBtn;

    protected float m_fDownTime;

    void Start()
    {
        m_fDownTime = -1;
    }


    public void OnButtonDown()
    {
        // A press is ignored unless the current steer value truncates to 0. A release is handled
        // only by the button that owns the steer.
        if ((int)RacingUI.instance.nSteerValue != 0) return;
        RacingUI.instance.nSteerValue = nLRBtn;
        m_fDownTime = 0;
        RacingUI.instance.bDrift = false;
    }

    public void OnButtonnUp()
    {
        if ((int)RacingUI.instance.nSteerValue != nLRBtn) return;
        RacingUI.instance.nSteerValue = 0;
        m_fDownTime = -1;
        RacingUI.instance.bDrift = false;
    }

    public void Update()
    {
        if(m_fDownTime > -0.001f)
        {
            m_fDownTime += Time.deltaTime;
            if (m_fDownTime > 0.4f)
            {
                RacingUI.instance.bDrift = true;
            }
        }
    }

    

}
