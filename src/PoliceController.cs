/*
 * An NPC police kart driven by a five-state machine. ColliderInitialize chooses one of three run
 * functions by kart index, and setDefaultEffect wraps the chosen one in a KartRunEffect. It also
 * sets halved acceleration and a random top speed scaled by the player's car. Cmd_ActivePolice
 * moves the kart out of Inactive or Parked. After a delay it copies the player's forward speed and
 * notifies the road. In the runner used for index 65, the kart parks when its rank index is more
 * than 5 above the player's, and reactivates once the player's rank index is more than 6 above its
 * own.
 */
using UnityEngine;


public class PoliceController : NpcController
{

    /// <summary>
    /// Usual path: Inactive to Activing (by command) to Actived, then, in updateRun_Police2 only,
    /// Parking to Parked and back to Activing.
    /// </summary>
    public enum PoliceState : int
    {
        Inactive,
        Activing,
        Actived,
        Parking,
        Parked,
    }

    protected float             m_fDelayTick;
    protected PoliceState       m_nPoliceState;
    protected const float       RAD_2_DEG = Mathf.Rad2Deg;

    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        // Every initialization restarts the state machine in Inactive.
        m_nPoliceState = PoliceState.Inactive;

        callBaseColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);
        SetTransform(pos, rotation);
        m_pSteerArg = new SteerArg[1];
        m_pSteerArg[0].SetArgAI(transform, this);
        m_pSteerCtrl = new AISteerCtrl();
        // After halving, the table is .46, .42, .38, .34 and .30.
        float[] pfAcceleration = new float[5] { .92f, .84f, .76f, .68f, .6f };
        for (int i = 0; i < pfAcceleration.Length; i++)
        {
            pfAcceleration[i] *= 0.5f;
        }
        float tmpMaxSpeedInter;
        float tmpMaxSpeedQuotiety;
        // Index 64 runs updateRun_Police, 65 runs updateRun_Police2, and any other index runs
        // updateRun_Police3; the three differ only in their random speed range.
        if (m_nKartIndex == 64)
        {
            m_nRunnerFnType = -1;
            tmpMaxSpeedQuotiety = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety();
            tmpMaxSpeedInter = Random.RandomRange(1.0f, 1.25f);
        }
        else if (m_nKartIndex == 65)
        {
            m_nRunnerFnType = -2;
            tmpMaxSpeedQuotiety = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety();
            tmpMaxSpeedInter = Random.RandomRange(1.05f, 1.25f);
        }
        else
        {
            m_nRunnerFnType = -3;
            tmpMaxSpeedQuotiety = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety();
            tmpMaxSpeedInter = Random.RandomRange(0.96f, 1.18f);
        }
        // For example, a quotiety of 1.2 and a random factor of 1.1 give a top speed of 1.32 times
        // g_fBaseSpeed.
        m_fMaxSpeed = tmpMaxSpeedQuotiety * tmpMaxSpeedInter * g_fBaseSpeed;
        m_pfAcceleration = pfAcceleration;
        setDefaultEffect();
    }
    protected void update_NoVelocity(float fDelta)
    {
        // Only forward speed is cleared, so the kart stays in place while its mesh tilt and shadow
        // keep updating.
        m_velocity.z = m_velocity.z = 0;

        Quaternion rtnRot;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0, fDelta, out rtnRot);
        // Pitches the visible mesh by the road angle, converted from radians, and lifts it 0.15
        // units per radian of that angle.
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * RAD_2_DEG, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rtnRot);
    }

    public void updateRun_Police(float fDelta)
    {
        switch (m_nPoliceState)
        {
            case PoliceState.Inactive:
                update_NoVelocity(fDelta);
                break;
            case PoliceState.Activing:
                update_NoVelocity(fDelta);
                m_fDelayTick += fDelta;
                // The activation delay is measured in seconds, adding fDelta each frame and
                // comparing against g_fPhyKartHeight.
                if (m_fDelayTick > g_fPhyKartHeight)
                {
                    m_nPoliceState = PoliceState.Actived;
                    // The police starts at the player's forward speed; updateRun_Police2 uses 1.25
                    // times that speed.
                    KartController player = RoadInfo.g_currentRoad.GetPlayer() as KartController;
                    Vector3 velocity = player.GetVelocity();
                    m_velocity.z = velocity.z * 1.0f;
                    RoadInfo.g_currentRoad.OnPoliceKartActived(this);
                }
                break;
            case PoliceState.Actived:
                updateCorvette(fDelta);
                break;
            case PoliceState.Parking:
                break;
            case PoliceState.Parked:
                break;
            default:
                break;
        }
    }
    public void updateRun_Police3(float fDelta)
    {
        switch (m_nPoliceState)
        {
            case PoliceState.Inactive:
                update_NoVelocity(fDelta);
                break;
            case PoliceState.Activing:
                update_NoVelocity(fDelta);
                m_fDelayTick += fDelta;
                if (m_fDelayTick > g_fPhyKartHeight)
                {
                    m_nPoliceState = PoliceState.Actived;
                    KartController player = RoadInfo.g_currentRoad.GetPlayer() as KartController;
                    Vector3 velocity = player.GetVelocity();
                    m_velocity.z = velocity.z * 1.0f;
                    RoadInfo.g_currentRoad.OnPoliceKartActived(this);
                }
                break;
            case PoliceState.Actived:
                updateInterceptor(fDelta);
                break;
            case PoliceState.Parking:
                break;
            case PoliceState.Parked:
                break;
            default:
                break;
        }
    }
    protected void initParkingData(ref SteerArg arg, ref Vector3 velocity)
    {
        // parkingHorizontal counts in calls, not seconds, from this zero.
        m_fDelayTick = 0;
    }
    protected int parkingHorizontal(ref SteerArg arg, ref Vector3 velocity, float fDelta)
    {
        m_fDelayTick ++;
        // Each call removes 7.5% of the remaining velocity.
        m_velocity = Vector3.Lerp(m_velocity, Vector3.zero, 0.075f);
        RoadInfo.WPInfo wp = arg.m_pController.getCurrentWayPt();
        // The waypoint direction is expressed in the kart's local space, so the sign of crs.x
        // tells which side it lies on.
        Vector3 crs = arg.m_pTrnPhy.InverseTransformDirection(wp.direction);
        Vector3 dirWp = Vector3.forward;
        float fDegree = SteerCtrl.degreeZX(ref crs, ref dirWp);
        if (crs.x > 0)
        {
            // Each call turns 4.5% of the way toward a yaw offset of fDegree minus 80 degrees; the
            // other branch uses the mirrored sign.
            arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation, arg.m_pTrnPhy.rotation * Quaternion.Euler(0,  fDegree - 80, 0), 0.045f);
        }
        else if (crs.x < 0)
        {
            arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation, arg.m_pTrnPhy.rotation * Quaternion.Euler(0, -fDegree + 80, 0), 0.045f);
        }
        else
        {
        }
        Quaternion rtnRot;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0, fDelta, out rtnRot);
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * RAD_2_DEG, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rtnRot);
        // Returns -1 when airborne longer than g_fMinFlyTime, and 1 once the call count passes a
        // threshold drawn fresh between 200 and 250 on each call; otherwise 0.
        if (m_fOnFlying > g_fMinFlyTime) return -1;
        if (m_fDelayTick > Random.RandomRange(200.0f, 250.0f)) return 1;
        return 0;
    }
    public void updateRun_Police2(float fDelta)
    {
        switch (m_nPoliceState)
        {
            case PoliceState.Inactive:
                update_NoVelocity(fDelta);
                m_fDelayTick = 0;
                break;
            case PoliceState.Activing:
                update_NoVelocity(fDelta);
                m_fDelayTick += fDelta;
                if (m_fDelayTick > g_fPhyKartHeight)
                {
                    m_nPoliceState = PoliceState.Actived;
                    KartController player = RoadInfo.g_currentRoad.GetPlayer() as KartController;
                    Vector3 velocity = player.GetVelocity();
                    m_velocity.z = velocity.z * 1.25f;
                    RoadInfo.g_currentRoad.OnPoliceKartActived(this);
                }
                break;
            case PoliceState.Actived:
                m_fDelayTick = 0;
                updateRun_3(fDelta);
                break;
            case PoliceState.Parking:
                // A result of -1 sends the kart back to Actived and 1 marks it Parked; either way
                // the counter is cleared.
                switch (parkingHorizontal(ref m_pSteerArg[0], ref m_velocity, fDelta))
                {
                    case -1://flying
                        m_fDelayTick = 0;
                        m_nPoliceState = PoliceState.Actived;
                        break;
                    case 0:
                        break;
                    case 1:
                        m_fDelayTick = 0;
                        m_nPoliceState = PoliceState.Parked;
                        break;
                    default:
                        break;
                }
                break;
            case PoliceState.Parked:
                update_NoVelocity(fDelta);
                m_fDelayTick = 0;
                KartController parkedPlayer = (KartController)RoadInfo.g_currentRoad.GetPlayer();
                // Once the difference is over 6, the kart goes back to Activing, waits the delay
                // again and takes the player's speed again.
                float err = parkedPlayer.m_fRankIndex - m_fRankIndex;
                if (err > 6)
                {
                    m_nPoliceState = PoliceState.Activing;
                }
                break;
            default:
                break;
        }
    }
    protected void updateRun_3(float fDelta)
    {
        RoadInfo.WPInfo wp = getCurrentWayPt();
        // Dividing the cross product's length by the direction's length gives the perpendicular
        // distance to the waypoint line.
        Vector3 crs = Vector3.Cross(transform.position - wp.position, wp.direction);
        float fDisToRoad = Vector3.Magnitude(crs) / wp.direction.magnitude;
        // Within 2.5 units there is no correction. At 4 units, fo = (4 - 2.5) / 2.5 = 0.6, its
        // sign is set by crs.y, and the lateral speed becomes ±0.72.
        float fo = (fDisToRoad - 2.5f) / 2.5f;
        if (fo < 0f) fo = 0f;
        if (crs.y > 0f)
        {
        }
        else
        {
            fo = -fo;
        }
        m_velocity.x = fo * 1.2f;
        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();
        float err = player.m_fRankIndex - m_fRankIndex;
        Quaternion rot = Quaternion.identity;
        // Parking needs all of these: rank index more than 5 above the player's, road pitch within
        // ±0.25, not airborne long and within 3 units of the road line. The shadow then gets an
        // identity rotation on that frame.
        if (err < -5 && m_fRoadRotX < 0.25f && m_fRoadRotX > -0.25f && m_fOnFlying < g_fMinFlyTime && fDisToRoad < 3.0f)
        {
            if (m_nPoliceState != PoliceState.Parking)
            {
                m_nPoliceState = PoliceState.Parking;
                initParkingData(ref m_pSteerArg[0], ref m_velocity);
            }
        }
        else
        {
            updateVelocity(m_fMaxSpeed + npcCalcAcceleration_Fast(player), 0, m_pfAcceleration);
            // Lateral speed scales with forward speed over 30, so at z = 15 the correction is
            // halved.
            m_velocity.x *= m_velocity.z / 30f;
            m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0, fDelta, false);
            m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0, fDelta, out rot);
        }
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * RAD_2_DEG, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rot);
    }

    protected override void setDefaultEffect()
    {
        int i = 0;
        // Only effect slot 0 is replaced, and its previous effect is finalized first.
        if (m_pEffects[i] != null) m_pEffects[i].EffFinalize();
        switch (m_nRunnerFnType)
        {
            case -1:
                {
                    m_pEffects[i] = new KartEffects.KartRunEffect(this, updateRun_Police);
                }
                break;
            case -2:
                {
                    m_pEffects[i] = new KartEffects.KartRunEffect(this, updateRun_Police2);
                }
                break;
            case -3:
                {
                    m_pEffects[i] = new KartEffects.KartRunEffect(this, updateRun_Police3);
                }
                break;
            default:
                {
                    m_pEffects[i] = new KartEffects.KartRunEffect(this, updateRun0);
                    break;
                }
        }
    }
    
    public override int RunCommand(objCmd cmd, ref cmdData dt)
    {
        if (cmd == objCmd.Cmd_ActivePolice)
        {

            // dt.pAny must be an object array holding a KartController at index 0 and a boxed
            // Vector3 at index 1, otherwise the indexing or unboxing throws.
            object[] param = dt.pAny as object[];
            KartController charger = param[0] as KartController;
            Vector3 worldPos = (Vector3)param[1];

            switch (m_nPoliceState)
            {
                // Inactive and Parked begin activation and take their rank index from dt.f1.
                // Activing only restarts its delay, and Parking and Actived ignore the command.
                // The handled command always returns 0.
                case PoliceState.Inactive:
                    {
                        m_fDelayTick = 0;
                        m_nPoliceState = PoliceState.Activing;
                        m_fRankIndex = dt.f1;
                    }
                    break;
                case PoliceState.Activing:
                    {
                        m_fDelayTick = 0;
                    }
                    break;
                case PoliceState.Parking:
                    break;
                case PoliceState.Actived:
                    break;
                case PoliceState.Parked:
                    {
                        m_fDelayTick = 0;
                        m_nPoliceState = PoliceState.Activing;
                        m_fRankIndex = dt.f1;
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }
        else return base.RunCommand(cmd, ref dt);
    }
}
