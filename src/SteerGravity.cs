/*
 * Sets steer from the accelerometer x axis, negated while y is positive.
 */
using UnityEngine;

public class SteerGravity : MonoBehaviour
{
    void Update()
    {
        if (Input.acceleration.y > 0f)
        {
            RacingUI.instance.nSteerValue = -Input.acceleration.x;
        }
        else
            RacingUI.instance.nSteerValue = Input.acceleration.x;

    }
}
