/*
 * Shared single instance holding the steering and drift input values and an optional sprint
 * callback; ToggleSprintState calls the callback when one is set and does nothing otherwise.
 */
using UnityEngine;

public class RacingUI
{
    public static RacingUI instance = new RacingUI();

    public float nSteerValue = 0; //方向值
    public bool bDrift = false;   //是否漂移
    public delegate void pfnToggleSprintState();

    public pfnToggleSprintState m_pfnSprintTrigger = null;

    public void ToggleSprintState()
    {
        if (m_pfnSprintTrigger != null)
            m_pfnSprintTrigger();
    }
}
