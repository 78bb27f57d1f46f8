/*
 * Steers an AI kart by turning its physics transform toward the current waypoint direction, and
 * tilts its visual model by a steer value that this turning builds up. MovePhy turns the body and
 * updates m_fAccumulateSteer. UpdateMod then reads that value, copies the body pose onto the model
 * and rolls it. Both use the normal argument slot whatever the drift flag says. ClearState zeroes
 * the shared value.
 */
using UnityEngine;

public class AISteerCtrl : SteerCtrl
{
    /// <summary>
    /// Signed tilt amount kept in [-1, 1]. Each turning call moves it 0.05 toward the side turned
    /// to, and it is not decayed while the kart already faces the waypoint.
    /// </summary>
    protected float m_fAccumulateSteer;
            
    
    public override void MovePhy(SteerArg[] arg, ref Vector3 velocity, float fSteer, float fDelta, bool bDrift)
    {
        resetDelta(ref fDelta);
        moveNormal(ref arg[SteerCtrl.nArgIndexNormal], ref velocity, fDelta, fSteer);
    }

    public override void UpdateMod(SteerArg[] arg, ref Vector3 velocity, Transform trnMod,
                        float fSteer, float fDelta, out Quaternion addRot)
    {
        resetDelta(ref fDelta);
        updateModNormal(ref arg[SteerCtrl.nArgIndexNormal], ref velocity, trnMod, fDelta, fSteer);
        addRot = Quaternion.identity;
    }

    public override void ClearState()
    {
        m_fAccumulateSteer = 0;
    }

    protected void moveNormal(ref SteerArg arg, ref Vector3 velocity,  float fDelta, float fSteer)
    {
        RoadInfo.WPInfo wp = arg.m_pController.getCurrentWayPt();

        Vector3 vDirLocal = arg.m_pTrnPhy.InverseTransformDirection(wp.direction);
        Vector3 vFwd = Vector3.forward;

        // degreeZX is unsigned, so the side comes from the sign of the local x. Quaternion.Lerp
        // clamps t, so once 0.45 * fDelta * 40 reaches 1 the full fDegree is applied in one call.
        float fDegree = SteerCtrl.degreeZX(ref vDirLocal, ref vFwd);
        if (vDirLocal.x > 0)
        {
            arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation,
                arg.m_pTrnPhy.rotation * Quaternion.Euler(0f, fDegree, 0f), 0.45f * fDelta * 40);
            m_fAccumulateSteer += 0.05f;
            if(m_fAccumulateSteer > 0.99f)
            {
                m_fAccumulateSteer = 1f;
            }
        }
        else if (vDirLocal.x < 0)
        {
            arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation,
                arg.m_pTrnPhy.rotation * Quaternion.Euler(0f, -fDegree, 0f), 0.45f * fDelta * 40);
            m_fAccumulateSteer -= 0.05f;
            if (m_fAccumulateSteer < -0.99f)
            {
                m_fAccumulateSteer = -1f;
            }
        }
        
    }

    protected void updateModNormal(ref SteerArg arg, ref Vector3 velocity, Transform trnMod,
                        float fDelta, float fSteer)
    {
        if (m_fAccumulateSteer < 0f)
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
            // Rolls about the model's local forward axis around its rear lower left corner. The
            // angle is minus the square, e.g. -0.5 gives -0.625 degrees.
            trnMod.transform.RotateAround(trnMod.transform.TransformPoint(-0.5f, -0.5f, -0.75f),
                trnMod.transform.TransformDirection(0f, 0f, 1f), m_fAccumulateSteer * -m_fAccumulateSteer * 2.5f);
        }
        else if (m_fAccumulateSteer > 0f)
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
            trnMod.transform.RotateAround(trnMod.transform.TransformPoint(0.5f, -0.5f, -0.75f),
                trnMod.transform.TransformDirection(0f, 0f, 1f), m_fAccumulateSteer * m_fAccumulateSteer * 2.5f);
        }
        else
        {
            trnMod.transform.rotation = arg.m_pTrnPhy.rotation;
            trnMod.transform.position = arg.m_pTrnPhy.position + g_vPhy2ModAddPos;
        }
    }
    
}
