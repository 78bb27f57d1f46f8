/*
 * Steers a player kart from button input. MovePhy first advances a small drift state machine
 * (none, drifting left, drifting right) from the steer value and drift flag. It then turns the
 * physics transform with either the drift or the normal argument slot. Held steer builds
 * m_fAccumulateSteer, which drives camera roll, sideways velocity and model tilt; released steer
 * lets it decay and briefly eases the body back toward the waypoint direction. UpdateMod copies
 * the body pose onto the model and adds a yaw that grows while drifting and fades afterwards.
 */
using UnityEngine;

public class ButtonSteerCtrl : SteerCtrl
{
    /// <summary>
    /// Countdown set to 0.5 whenever steer is held; while it is positive after release, the body is
    /// eased toward the road. It drops 0.05 * fDelta per call, and fDelta is already scaled by 40,
    /// so it lasts about 0.25 s at any frame rate.
    /// </summary>
    protected float m_fLerpCenterTm;

    protected float m_fAccumulateSteer;

    protected SkidState m_nSkidState;

    /// <summary>
    /// Extra model yaw in degrees shown while drifting. It is reset to 0 when a drift begins, eased
    /// toward ±30 during the drift, and decayed in UpdateMod after the drift ends.
    /// </summary>
    protected float m_fVisioDriftAngle;

    protected void beginDrift(float fSteer, ref SteerArg arg)
    {
        if (fSteer < 0)
        {
            m_nSkidState = SkidState.SKID_ACCUMULATE_LEFT;
        }
        else
        {
            m_nSkidState = SkidState.SKID_ACCUMULATE_RIGHT;
        }
        if(arg.m_pfnBeginDrift != null)
            arg.m_pfnBeginDrift(fSteer, ref arg);

        m_fVisioDriftAngle = 0f;
    }

    protected void endDrift(float fSteer, ref SteerArg arg)
    {
        m_nSkidState = SkidState.SKID_NONE;
        if (arg.m_pfnEndDrift != null)
            arg.m_pfnEndDrift(fSteer, ref arg);
    }

    protected void accumulateDrift(float fSteer, ref SteerArg arg, float fDelta)
    {
        if (arg.m_pfnAccumulateDrift != null)
            arg.m_pfnAccumulateDrift(fSteer, ref arg, fDelta);


        if(fSteer < 0)
        {
            m_fVisioDriftAngle = Mathf.Lerp(m_fVisioDriftAngle, -30f, 0.05f);
        }
        else if(fSteer > 0)
        {
            m_fVisioDriftAngle = Mathf.Lerp(m_fVisioDriftAngle, 30f, 0.05f);
        }
    }

    protected void onBrake(ref SteerArg arg)
    {
    }

    protected void updateSkidState(SteerArg[] arg, float fSteer, float fDelta,  bool bDrift)
    {

        // A drift starts only with the drift flag and a nonzero steer, taking its side from the
        // steer sign. It ends as soon as steer is released or the flag clears. fDelta here is the
        // raw frame time, because MovePhy rescales it only after this call.
        switch (m_nSkidState)
        {
            case SkidState.SKID_NONE:
                if (bDrift)
                {
                    if (fSteer != 0)
                        beginDrift(fSteer, ref arg[nArgIndexDrift]);
                    else
                        onBrake(ref arg[nArgIndexNormal]);
                }
                break;

            case SkidState.SKID_ACCUMULATE_LEFT:
                if (fSteer == 0 || !bDrift)
                {
                    
                    endDrift(fSteer, ref arg[nArgIndexDrift]);
                }
                else
                    accumulateDrift(fSteer, ref arg[nArgIndexDrift], fDelta);
                
                break;
            case SkidState.SKID_ACCUMULATE_RIGHT:
                if (fSteer == 0 || !bDrift)
                {
                    
                    endDrift(fSteer, ref arg[nArgIndexDrift]);
                }
                else
                    accumulateDrift(fSteer, ref arg[nArgIndexDrift], fDelta);

                break;
            default:
                break;
        }
    }

    public override void MovePhy(SteerArg[] arg, ref Vector3 velocity, float fSteer, float fDelta, bool bDrift)
    {
        updateSkidState(arg, fSteer, fDelta, bDrift);
        resetDelta(ref fDelta);
        // The skid state was just updated, so a drift that began in this call already uses the
        // drift slot.
        if (m_nSkidState != SkidState.SKID_NONE)
            moveNormal(ref arg[nArgIndexDrift], ref velocity, fDelta, fSteer);
        else
            moveNormal(ref arg[nArgIndexNormal], ref velocity, fDelta, fSteer);
    }

    public override void UpdateMod(SteerArg[] arg, ref Vector3 velocity, Transform trnMod,
                        float fSteer, float fDelta,out Quaternion addRot)
    {
        resetDelta(ref fDelta);
        if (m_nSkidState != SkidState.SKID_NONE)
            updateMod(ref arg[nArgIndexDrift], ref velocity, trnMod, fDelta, fSteer);
        else
        {
            updateMod(ref arg[nArgIndexNormal], ref velocity, trnMod, fDelta, fSteer);
            //梯形递减
            if (m_fVisioDriftAngle != 0f)
            {
                // Inside ±0.001 the angle snaps to 0, so the 20% per call decay comes to an end.
                if (m_fVisioDriftAngle > -0.001f && m_fVisioDriftAngle < 0.001f)
                {
                    m_fVisioDriftAngle = 0f;
                }
                else
                    m_fVisioDriftAngle = Mathf.Lerp(m_fVisioDriftAngle, 0f, 0.2f);
            }
        }
        addRot = Quaternion.Euler(0f, m_fVisioDriftAngle, 0f);
        // updateMod has just overwritten the model rotation, so this yaw is applied once per call
        // and does not pile up across frames.
        trnMod.rotation *= addRot;
    }

    /// <summary>
    /// 移动一般转向
    /// </summary>
    /// <param name="arg">Argument.</param>
    /// <param name="velocity">Velocity.</param>
    /// <param name="fSteer">steer angle.</param>
    /// <param name="fDelta">time of delta.</param>
    protected void moveNormal(ref SteerArg arg, ref Vector3 velocity, float fDelta, float fSteer)
    {
        //按键方式的一段置1，一段置0，附加导航与斜坡角
        
        RoadInfo.WPInfo wp = arg.m_pController.getCurrentWayPt();

        // Forward speed relative to the 30 unit base speed; it scales the turn and widens the
        // allowed angle.
        float rate = velocity.z / g_fBaseSpeed;

        // Signed square of the value from before this call's update, e.g. -0.5 gives -0.25.
        float fShift = m_fAccumulateSteer * Mathf.Abs(m_fAccumulateSteer);
        CameraController.g_pMainCamera.SetZRotation(fShift);

        velocity.x = fShift * arg.m_fHorizontalMove;


        if (fSteer < 0)
        {
            m_fAccumulateSteer += fSteer * 0.05f;
            if (m_fAccumulateSteer < -1)
            {
                m_fAccumulateSteer = -1;
            }
            m_fLerpCenterTm = 0.5f;
            // The waypoint's angleY is mixed into the steer value used below: subtracted on left
            // turns and added on right turns.
            fSteer -= wp.angleY * 0.1f;
        }
        else if (fSteer > 0)
        {

            m_fAccumulateSteer += fSteer * 0.05f;
            if (m_fAccumulateSteer > 1)
            {
                m_fAccumulateSteer = 1;
            }
            m_fLerpCenterTm = 0.5f;
            fSteer += wp.angleY * 0.1f;
        }
        else
        {
            // With no steer input the build-up fades 5% per call and snaps to 0 inside ±0.05. No
            // steering yaw is applied in this call.
            m_fAccumulateSteer = Mathf.Lerp(m_fAccumulateSteer, 0, 0.05f);
            if (m_fAccumulateSteer > -0.05f && m_fAccumulateSteer < 0.05f)
            {
                m_fAccumulateSteer = 0f;
            }
            //interpolation  插值
            if (m_fLerpCenterTm > 0)
            {
                m_fLerpCenterTm -= 0.05f * fDelta;
                Vector3 vDirLocal = arg.m_pTrnPhy.InverseTransformDirection(wp.direction);
                Vector3 vFwd = Vector3.forward;

                float fDegree = SteerCtrl.degreeZX(ref vDirLocal, ref vFwd);

                if (vDirLocal.x > 0)
                {
                    arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation, arg.m_pTrnPhy.rotation * Quaternion.Euler(0f, fDegree, 0f), 0.15f * fDelta);

                }
                else if (vDirLocal.x < 0)
                {
                    arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation, arg.m_pTrnPhy.rotation * Quaternion.Euler(0f, -fDegree, 0f), 0.15f * fDelta);
                }
            }
            return;
        }

        float val = fSteer * rate;
        // The allowed angle grows with speed up to 1.85 times, e.g. a max of 20 at rate 2 gives
        // 37.
        float maxDegree = arg.m_fMaxSteerAngle * Mathf.Clamp(rate, 1f, 1.85f);
        {
            Vector3 forward = arg.m_pTrnPhy.forward;
            Vector3 dir = wp.direction;
            float curDegree = degreeZX(ref forward, ref dir);
            if (fSteer > 0)
            {
                Vector3 v3 = g_qRotRight * forward;
                float deg = degreeZX(ref v3, ref dir);
                // Steering away from the road is detected when a further 7.5 degree turn would
                // increase the angle; the turn is then scaled by the room left. E.g. max 20,
                // current 10: dRate 0.5, and with m_fAnglevelocity 3.2 the factor is 0.36. At or
                // past the limit dRate becomes 0. Turning back toward the road keeps the full
                // value.
                if (deg > curDegree)
                {
                    float dRate = maxDegree - curDegree;
                    if (dRate < 0.0001f)
                    {
                        dRate = 0;
                    }
                    dRate /= maxDegree;
                    val *= arg.m_fAnglevelocity * dRate * 0.225f;
                }
            }
            else if (fSteer < 0)
            {
                Vector3 v3 = g_qRotLeft * forward;
                float deg = degreeZX(ref v3, ref dir);
                if (deg > curDegree)
                {
                    float dRate = maxDegree - curDegree;
                    if (dRate < 0.0001f)
                    {
                        dRate = 0;
                    }
                    dRate /= maxDegree;
                    val *= arg.m_fAnglevelocity * dRate * 0.225f;
                }
            }
        }

        val *= arg.m_fSteerSensitivity;

        val *= fDelta;
        // The yaw is multiplied onto the current rotation, so it accumulates from frame to frame.
        arg.m_pTrnPhy.rotation *= Quaternion.Euler(0, val, 0);
    }


    protected  void updateMod(ref SteerArg arg, ref Vector3 velocity, Transform trnMod,
                        float fDelta, float fSteer)
    {
        if (m_fAccumulateSteer < 0f)
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
            // Rolls about the rear lower left corner; a full build-up of -1 gives -3.5 degrees.
            trnMod.transform.RotateAround(trnMod.transform.TransformPoint(-0.5f, -0.5f,-0.75f),
                trnMod.transform.TransformDirection(0f, 0f, 1f), 
                    m_fAccumulateSteer * -m_fAccumulateSteer * 3.5f);
        }
        else if (m_fAccumulateSteer > 0f)
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
            trnMod.transform.RotateAround(trnMod.transform.TransformPoint(0.5f, -0.5f, -0.75f),
                trnMod.transform.TransformDirection(0f, 0f, 1f), 
                    m_fAccumulateSteer * m_fAccumulateSteer * 3.5f);
        }
        else
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
        }
    }




}
