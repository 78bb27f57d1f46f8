/*
 * Drives an NPC kart that runs against the waypoint direction. Initialization sets its steering
 * and speed limits and installs a run effect whose update is updateRun_Reverse. That update pulls
 * the kart back toward the waypoint line and turns it to face the reversed direction. Rail
 * contacts also turn the kart and adjust its forward speed.
 */
using UnityEngine;
using System.Collections.Generic;
public class NpcController3 : NpcController
{
    private static Dictionary<string, int> dj;
    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        callBaseColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        m_pSteerArg = new SteerArg[1];
        m_pSteerArg[0].SetArgAI(transform, this);
        m_pSteerCtrl = new AISteerCtrl();

        m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * g_fBaseSpeed;
        float[] fAcce = { 0.92f, 0.84f, 0.76f, 0.68f, 0.6f };
        m_pfAcceleration = fAcce;

        for (int i = 0; i < m_pfAcceleration.Length; i++)
        {
            // Scales the table to 0.0414, 0.0378, 0.0342, 0.0306 and 0.027.
            m_pfAcceleration[i] *= 0.045f;
        }

        // At competitiveForce 3200 the base is (2400 - 400) / 2000 = 1, giving 1.65 before
        // g_fBaseSpeed; below about 533 the base is negative and Pow returns NaN.
        float fMaxSpeed = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400) / 2000, 0.1f) * 3.5f - 1.85f;
        fMaxSpeed *= g_fBaseSpeed;
        // This table is indexed from kart index 96, so kart 96 reads entry 0.
        m_fMaxSpeed = fMaxSpeed * LevelEnsure.levelData.backnpcSpeedCorrect[m_nKartIndex - 96];
        
        m_nRunnerFnType = 0;

        setDefaultEffect();
    }


    public void updateRun_Reverse(float fDelta)
    {
        Transform trans = transform;
        RoadInfo.WPInfo wp = getCurrentWayPt();
        Vector3 dir = -wp.direction;
        Vector3 cross = Vector3.Cross(trans.position - wp.position, dir);
        // The cross product length over the direction length is the kart's perpendicular distance
        // from the line through the waypoint along dir.
        float dist2 = Vector3.Magnitude(cross) / dir.magnitude;

        // No steering within 2.5 units of the line; 5 units gives 1 and 7.5 gives 2, with no upper
        // clamp.
        float steering = (dist2 - 2.5f) / 2.5f;
        if (steering < 0)
            steering = 0;

        if (cross.y > 0)
        {

        }
        else
        {
            steering = -steering;
        }
        m_velocity.x = steering * 0.5f;
        updateVelocity(m_fMaxSpeed, 0, m_pfAcceleration);

        // Lateral speed shrinks with forward speed: at z 15 it is halved, and at 30 it is
        // unchanged.
        m_velocity.x *= m_velocity.z / 30.0f;

        Quaternion qroat;
        Vector3 dirLoc = trans.InverseTransformDirection(dir);
        Vector3 fLoc = Vector3.forward;
        float fDegree = SteerCtrl.degreeZX(ref dirLoc, ref fLoc);

        if (dirLoc.x > 0)
        {
            trans.rotation = Quaternion.Lerp(trans.rotation, trans.rotation * Quaternion.Euler(0, fDegree, 0), g_fMinFlyTime);
        }
        else if (dirLoc.x < 0)
        {
            trans.rotation = Quaternion.Lerp(trans.rotation, trans.rotation * Quaternion.Euler(0, -fDegree, 0), g_fMinFlyTime);
        }
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0, fDelta, out qroat);
        // Tilts the kart model by the road pitch, converting radians to degrees, and lifts it 0.15
        // per radian.
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref qroat);
    }

    protected void onContact_Rail_Reverse(float fLerp)
    {
        Transform trans = transform;
        RoadInfo.WPInfo wp = getCurrentWayPt();
        Vector3 dir = -trans.InverseTransformDirection(wp.direction);
        Vector3 curVec = Vector3.forward;
        float fDegree = SteerCtrl.degreeZX(ref dir, ref curVec);
        // The sign of dir.x picks the turn side; when dir.x is exactly zero no turn is applied.
        if (dir.x > 0)
        {
            trans.rotation = Quaternion.Lerp(trans.rotation, trans.rotation * Quaternion.Euler(0, fDegree, 0), fLerp);
        }
        else if (dir.x < 0)
        {
            trans.rotation = Quaternion.Lerp(trans.rotation, trans.rotation * Quaternion.Euler(0, -fDegree, 0), fLerp);
        }
    }
    protected override void setDefaultEffect()
    {
        int EFFORD_STATE = 0;
        if (m_pEffects[EFFORD_STATE] != null)
        {
            m_pEffects[EFFORD_STATE].EffFinalize();
        }
        m_pEffects[EFFORD_STATE] = new KartEffects.KartRunEffect(this, this.updateRun_Reverse);
    }

    public override void onContact(Collider contactObj, ControllerColliderHit hitObj)
    {
        Transform trans = transform;
        GameObject colObj = contactObj.gameObject;

        switch (colObj.tag)
        {
            case "WMZ_ForkEnt":
                onContact_ForkEnt(colObj);
                return;
            case "WMZ_Rail":
                onContact_Rail_Reverse(0.5f);

                if (m_velocity.z < 35.0f)
                {
                    m_velocity.z *= 1.1f;
                    // Over the limit, speed resets to m_fMaxSpeed, not to 1.25 times it: with max
                    // 20, z 24 becomes 26.4, which exceeds 25, so z drops to 20.
                    if (m_velocity.z > m_fMaxSpeed * 1.25f)
                    {
                        m_velocity.z = m_fMaxSpeed;
                    }
                }
                return;
        }
        base.onContact(contactObj, hitObj);
    }
}
