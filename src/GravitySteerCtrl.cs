/*
 * Steers a player kart from a tilt steer value that is used directly rather than built up. MovePhy
 * advances the same three-state drift machine, then turns the physics transform with the drift or
 * the normal argument slot. The steer's signed square drives camera roll and sideways velocity.
 * UpdateMod copies the body pose onto the model, tilts it by the steer value itself, and adds a
 * drift yaw that eases toward 32 times the steer while drifting and fades afterwards.
 */
using UnityEngine;

public class GravitySteerCtrl : SteerCtrl
{
    protected SkidState m_nSkidState;

    protected float m_fVisioDriftAngle;

    

    /// <summary>
    /// The existing drift yaw is not reset here, so a drift begun while the previous drift's yaw is
    /// still fading continues from that value.
    /// </summary>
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
        if (arg.m_pfnBeginDrift != null)
            arg.m_pfnBeginDrift(fSteer,ref arg);
    }

    protected void endDrift(float fSteer, ref SteerArg arg)
    {
        m_nSkidState = SkidState.SKID_NONE;
        if (arg.m_pfnEndDrift != null)
            arg.m_pfnEndDrift(fSteer,ref arg);
    }

    protected void accumulateDrift(float fSteer, ref SteerArg arg, float fDelta)
    {
        if (arg.m_pfnAccumulateDrift != null)
            arg.m_pfnAccumulateDrift(fSteer, ref arg, fDelta);

        // Eases 15% per call toward 32 degrees per unit of steer, e.g. 16 degrees at steer 0.5.
        m_fVisioDriftAngle = Mathf.Lerp(m_fVisioDriftAngle, fSteer * 32, 0.15f);
    }

    protected void onBrake(ref SteerArg arg)
    {
    }

    protected void updateSkidState(SteerArg[] arg, float fSteer, float fDelta, bool bDrift)
    {

        switch(m_nSkidState)
        {
            case SkidState.SKID_NONE:
                if (bDrift)
                {
                    if (fSteer != 0)
                        beginDrift(fSteer, ref arg[nArgIndexDrift]);
                    else onBrake(ref arg[nArgIndexNormal]);
                }
                break;
            // A drift ends only when steer crosses to the opposite side. Releasing steer or
            // clearing the drift flag keeps it going.
            case SkidState.SKID_ACCUMULATE_LEFT:
                if (fSteer > 0)
                    endDrift(fSteer, ref arg[nArgIndexDrift]);
                else 
                    accumulateDrift(fSteer, ref arg[nArgIndexDrift], fDelta);
                
                break;
            case SkidState.SKID_ACCUMULATE_RIGHT:
                if (fSteer < 0)
                    endDrift(fSteer, ref arg[nArgIndexDrift]);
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
        if (m_nSkidState != SkidState.SKID_NONE)
            movePhy(ref arg[nArgIndexDrift], ref velocity, fDelta, fSteer);
        else
            movePhy(ref arg[nArgIndexNormal], ref velocity, fDelta, fSteer);
    }

    public override void UpdateMod(SteerArg[] arg, ref Vector3 velocity, Transform trnMod,
        float fSteer, float fDelta,out Quaternion addRot)
    {
        resetDelta(ref fDelta);
        if (m_nSkidState != SkidState.SKID_NONE)
            updateMod(ref arg[nArgIndexDrift], ref velocity,trnMod, fDelta,fSteer);
        else
        {
            updateMod(ref arg[nArgIndexNormal], ref velocity, trnMod, fDelta, fSteer);
            //梯形递减
            if(m_fVisioDriftAngle != 0f)
            {
                if(m_fVisioDriftAngle > -0.001f && m_fVisioDriftAngle < 0.001f)
                {
                    m_fVisioDriftAngle = 0f;
                }
                else
                    m_fVisioDriftAngle = Mathf.Lerp(m_fVisioDriftAngle, 0f, 0.2f);
            }
        }
        // Applied after updateMod resets the model rotation, so the yaw does not build up across
        // frames.
        addRot = Quaternion.Euler(0,m_fVisioDriftAngle,0);
        trnMod.rotation *= addRot;
    }

    protected void movePhy(ref SteerArg arg, ref Vector3 velocity,  float fDelta, float fSteer)
    {
        float rate = velocity.z / g_fBaseSpeed;
        float maxDegree = arg.m_fMaxSteerAngle * Mathf.Clamp(rate, 1f, 1.85f);
        

        // Signed square of the raw steer, times 8 for camera roll. E.g. steer -0.5 gives -0.25 and
        // a roll of -2.
        float curDegree = fSteer * Mathf.Abs(fSteer);

        CameraController.g_pMainCamera.SetZRotation(curDegree * 8);

        velocity.x = curDegree * arg.m_fHorizontalMove;

        // With zero steer nothing turns the body, and there is no easing back toward the road.
        if (fSteer == 0)
            return;
        
        float val;
        {
            RoadInfo.WPInfo wp = arg.m_pController.getCurrentWayPt();
            Vector3 forward = arg.m_pTrnPhy.forward;
            Vector3 dir = wp.direction;
            // curDegree is reused here for the unsigned angle between the body's forward direction
            // and the waypoint direction.
            curDegree = degreeZX(ref forward, ref dir);
            if (fSteer > 0)
            {
                Vector3 v3 = g_qRotRight * forward;
                float deg = degreeZX(ref v3, ref dir);
                // When a further 7.5 degree turn would widen that angle, the steer is scaled by
                // the remaining room. E.g. max 20 and current 15 give dRate 0.25, so steer 0.8
                // becomes 0.2. At or past the limit the steer becomes 0.
                if (deg > curDegree)
                {
                    float dRate = maxDegree - curDegree;
                    if (dRate < 0.0001f)
                    {
                        dRate = 0;
                    }
                    dRate /= maxDegree;
                    val = fSteer * dRate;
                }
                else
                {
                    val = fSteer;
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
                    val = fSteer * dRate;
                }
                else
                {
                    val = fSteer;
                }
            }
            else
            {
                val = fSteer;
            }
        }

        // m_fAnglevelocity multiplies every turn here, e.g. steer 0.5 at rate 1 with 2.8 gives 1.4
        // before sensitivity and fDelta are applied.
        val *= rate * arg.m_fAnglevelocity;
        val *= arg.m_fSteerSensitivity;
        val *= fDelta;

        Quaternion addRot = Quaternion.Euler(0f, val, 0f);
 
        arg.m_pTrnPhy.rotation *= addRot;
    }

    protected void updateMod(ref SteerArg arg, ref Vector3 velocity, Transform trnMod,
        float fDelta, float fSteer)
    {
        // Tilt follows the live steer value: steer 0.5 rolls the model 3 degrees about its rear
        // lower right corner, and -0.5 rolls it -3 degrees about the left corner.
        if(fSteer < 0f)
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
            trnMod.transform.RotateAround(trnMod.transform.TransformPoint(-0.5f, -0.5f, -0.75f), 
                trnMod.transform.TransformDirection(0f, 0f, 1f), 
                    fSteer * -fSteer * 12f);
        }
        else if(fSteer > 0f)
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position =  arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
            trnMod.transform.RotateAround(trnMod.transform.TransformPoint(0.5f, -0.5f, -0.75f), 
                trnMod.transform.TransformDirection(0f, 0f, 1f), 
                    fSteer * fSteer * 12f);
        }
        else
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
        }
    }

    

    
}
