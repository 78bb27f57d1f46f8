/*
 * Drives computer-controlled karts. NpcController sets up steering, acceleration stages and a
 * target speed from level data when its collider is initialized. It then installs a KartRunEffect
 * in effect slot 0 that wraps one of its run methods. Each run method pulls the kart back toward
 * the current waypoint line, picks a target speed from the gap between the player's rank index and
 * its own, lets the AISteerCtrl move the physics body and the model, and tilts the model by the
 * road angle. Contacts are routed by the other object's tag, and RunCommand adjusts speed, falls
 * back to the plain run method or drives a floating distance readout; NpcController2 also pays the
 * player coins when it crashes.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcController : KartController
{
    /// <summary>
    /// A single element, bound to this kart by SetArgAI. The run methods pass the whole array to
    /// MovePhy and UpdateMod, and runByTarget receives element 0 by ref, so its rotation changes go
    /// through the same element.
    /// </summary>
    protected SteerArg[] m_pSteerArg;
    protected SteerCtrl m_pSteerCtrl;

    /// <summary>
    /// Target cruising speed: the level-derived value times g_fBaseSpeed. setDefaultEffect replaces
    /// it for runner types 2 and 4, and Cmd_PlayerCloseEnd raises it to at least m_fPlayerSpeed.
    /// </summary>
    [HideInInspector]
    public float m_fMaxSpeed;
    /// <summary>
    /// Five acceleration stages handed to every updateVelocity call; each is a fraction of baseAcce
    /// times 0.045.
    /// </summary>
    protected float[] m_pfAcceleration;

    /// <summary>
    /// Chooses which run method setDefaultEffect installs; the mapping from number to method is in
    /// the switch there.
    /// </summary>
    protected int m_nRunnerFnType;
    /// <summary>
    /// The player car's total max-speed quotient times g_fBaseSpeed, fixed at initialization. It is
    /// the pace reference for catch-up and the cap in updateRun1.
    /// </summary>
    protected float m_fPlayerSpeed;

    /// <summary>
    /// Digit sprites of the distance readout, filled in reverse order by RunCommand; index 1 is
    /// hidden for distances under 10 and index 2 starts hidden.
    /// </summary>
    private UISprite[] distanceAiSprite;
    private GameObject distanceRoot;
    /// <summary>
    /// State of updateRun4 and updateRun5: 0 runs at m_fMaxSpeed, 1 adds extra force, 2 lowers the
    /// target speed. It starts at 0 and persists between calls.
    /// </summary>
    protected int m_nRunnerState4;

    /// <summary>
    /// Default runner type per m_nKartIndex. Index 0 gives -1, which falls to setDefaultEffect's
    /// default (updateRun0). The index must stay within 0 to 8 or the lookup throws.
    /// </summary>
    protected static readonly int[] g_nNpcRunType = new int[]
    {
           -1
        , 0
        , 1
        , 2
        , 3
        , 4
        , 0
        , 0
        , 0
    };
    /// <summary>
    /// Calls KartController.ColliderInitialize directly, so a caller gets the base setup without
    /// running this override's body.
    /// </summary>
    protected void callBaseColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        base.ColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);
    }
    /// <summary>
    /// Order matters here: base setup, then steering, then speeds, then the runner type, and only
    /// then setDefaultEffect, which reads the type, m_fPlayerSpeed and m_fMaxSpeed. Any later
    /// update relies on all of these being set.
    /// </summary>
    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        callBaseColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        m_pSteerArg = new SteerArg[1];
        m_pSteerArg[0].SetArgAI(transform, this);
        m_pSteerCtrl = new AISteerCtrl();

        //计算npc加速度
        float baseAcce = ((LevelEnsure.levelData.competitiveForce * 0.25f - 300) / 200 + 3) * LevelEnsure.levelData.npcAcceCorrect[m_nKartIndex - 1];//分解动力赋值给NPC的加速度
        // baseAcce is ((competitiveForce*0.25 - 300)/200 + 3) times this kart's npcAcceCorrect
        // entry, indexed by m_nKartIndex-1, so NPC indices start at 1. With competitiveForce 2000
        // and correction 1, baseAcce is 4, and these stages become 3.68, 3.36, 3.04, 2.72 and 2.4
        // before the 0.045 scaling further down.
        float[] varAcce = new float[] { 0.92f, 0.84f, 0.76f, 0.68f, 0.6f };
        for (int i = 0; i < varAcce.Length; i++)
        {
            varAcce[i] *= baseAcce;
        }

        //计算npc的最大速度
        float maxSpeed = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400) / 2000, 0.1f) * 3.5f - 1.85f;
        // The raw speed is ((competitiveForce*0.75 - 400)/2000)^0.1 * 3.5 - 1.85. The power base
        // is non-negative only for competitiveForce of at least about 533.3. Example: 2000 gives
        // 0.55^0.1 ≈ 0.942, so about 1.447 before this per-kart correction and the g_fBaseSpeed
        // factor.
        maxSpeed *= LevelEnsure.levelData.npcSpeedCorrect[m_nKartIndex - 1];


        // Table default first; the switch below can only lower it to 0, which is plain updateRun0.
        m_nRunnerFnType = g_nNpcRunType[m_nKartIndex];
        int levelType = LevelEnsure.levelData.LevelType;
        int gameMode = LevelEnsure.levelData.GameMode;

        // LevelType 2 and any other value keep the table default.
        switch (levelType)
        {
            case 0:
                {
                    // LevelEnsure.gameMode is a different value from levelData.GameMode, which is
                    // held in gameMode above. In both of its sub-modes, kart 3 (the table's
                    // interceptor, type 2) is turned into type 0 while CurrentLevelNum() is below
                    // 4.
                    if (LevelEnsure.gameMode == 0)
                    {
                        if (LevelEnsure.CurrentLevelNum() < 4 && m_nKartIndex == 3)
                        {
                            m_nRunnerFnType = 0;
                        }
                        // levelData.GameMode 3 or 4 forces type 0; 1, 2 and other values keep the
                        // current type.
                        switch (gameMode)
                        {
                            case 1:
                                break;
                            case 2:
                                break;
                            case 3:
                                m_nRunnerFnType = 0;
                                break;
                            case 4:
                                m_nRunnerFnType = 0;
                                break;
                            default:

                                break;
                        }
                    }
                    else if (LevelEnsure.gameMode == 1)
                    {
                        if (LevelEnsure.CurrentLevelNum() < 4 && m_nKartIndex == 3)
                        {
                            m_nRunnerFnType = 0;
                        }
                        // Only expertGameMode 2 forces type 0.
                        switch (LevelEnsure.levelData.expertGameMode)
                        {
                            case 0://竞速
                                break;
                            case 1://生存
                                break;
                            case 2://追捕
                                m_nRunnerFnType = 0;
                                break;
                            default:

                                break;
                        }
                    }
                    break;
                }
            case 1:
                {
                    // For LevelType 1, only GameMode 2 forces type 0.
                    switch (LevelEnsure.levelData.GameMode)
                    {
                        case 1:
                            break;
                        case 2:
                            m_nRunnerFnType = 0;
                            break;
                        case 3:
                            break;
                        default:

                            break;
                    }
                    break;
                }
            case 2:
                {

                    break;
                }
            default:
                {

                    break;
                }
        }

        // Must be set before setDefaultEffect further down, which copies it into m_fMaxSpeed for
        // types 2 and 4.
        m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * g_fBaseSpeed;
        m_fMaxSpeed = maxSpeed * g_fBaseSpeed;
        m_pfAcceleration = varAcce;
        // Final stages: with baseAcce 4 the first becomes 3.68 * 0.045 = 0.1656.
        for (int i = 0; i < m_pfAcceleration.Length; i++)
        {
            m_pfAcceleration[i] *= 0.045f;
        }

        // For runner types 2 and 4 this replaces the m_fMaxSpeed assigned just above.
        setDefaultEffect();

        // Only kart indices below 16 with both level arrays present and index-1 inside both of
        // them get the speed-increase effect; all others get none.
        if (m_nKartIndex < 16 && LevelEnsure.levelData.AISpeedIncreaseTimeArray != null && LevelEnsure.levelData.AISpeedIncreaseArray != null)
        {
            if (m_nKartIndex - 1 < LevelEnsure.levelData.AISpeedIncreaseTimeArray.Length
                && m_nKartIndex - 1 < LevelEnsure.levelData.AISpeedIncreaseArray.Length)
            {
                // Pairs this kart's entry from AISpeedIncreaseTimeArray with its entry from
                // AISpeedIncreaseArray as the argument of nEffect_NpcSpeedAlg1.
                KeyValuePair<float, float> a = new KeyValuePair<float, float>(LevelEnsure.levelData.AISpeedIncreaseTimeArray[m_nKartIndex - 1]
                    , LevelEnsure.levelData.AISpeedIncreaseArray[m_nKartIndex - 1]);
                putEffect(nEffect_NpcSpeedAlg1, this, a);
            }
        }

        // The readout is optional. Without a 3DRootDistance child, the array stays all null and
        // distanceRoot stays null, and RunCommand's show and hide branches check distanceRoot.
        distanceAiSprite = new UISprite[3];
        string _name = m_gmKart.name;
        Transform _root = m_gmKart.transform.FindChild("3DRootDistance");
        if (_root != null)
        {
            distanceRoot = _root.gameObject;
            distanceAiSprite[0] = m_gmKart.transform.FindChild("3DRootDistance/Distance/Ge").GetComponent<UISprite>();
            distanceAiSprite[1] = m_gmKart.transform.FindChild("3DRootDistance/Distance/Shi").GetComponent<UISprite>();
            distanceAiSprite[2] = m_gmKart.transform.FindChild("3DRootDistance/Distance/Bai").GetComponent<UISprite>();
            // The third sprite starts hidden. RunCommand's digit loop activates only indices 0 and
            // 1.
            distanceAiSprite[2].gameObject.SetActive(false);
        }

        if (distanceRoot != null)
        {
            // The readout stays hidden until Cmd_UpdateNpcTips arrives with f1 above 0.1.
            distanceRoot.gameObject.SetActive(false);
        }
    }

    //计算NPC的速度:比玩家的速度块
    protected float npcCalcAcceleration_Add(KartController pPlayer)
    {
        // Returns extra speed only when the player's speed exceeds m_fMaxSpeed and the player's
        // rank index is ahead of this kart's; in every other case it returns 0. The extra grows
        // with the gap: 16 adds half the player's speed and 32 adds all of it.
        float newAce;
        if (m_fPlayerSpeed > m_fMaxSpeed)
        {
            float fDeltaRank = pPlayer.m_fRankIndex - m_fRankIndex;
            if (fDeltaRank > 0f)
            {
                newAce = m_fPlayerSpeed * (fDeltaRank / 32f);//可以近似理解为玩家速度
            }
            else
            {
                newAce = 0f;
            }
            return newAce;
        }
        return 0f;
    }

    //计算NPC的速度:自己==>融合
    protected float npcCalcAcceleration_2(KartController pPlayer)
    {
        // When the player is ahead, the result is m_fPlayerSpeed * g_fPhyKartHeight * gap/16.
        // Otherwise gap/128 is clamped at -1, which gives a negative value. Example: gap -64 gives
        // -0.45 * m_fMaxSpeed, and any gap of -128 or less gives -0.9 * m_fMaxSpeed.
        float newAce;
        float fDeltaRank = pPlayer.m_fRankIndex - m_fRankIndex;
        if (fDeltaRank > 0f)
        {
            newAce = m_fPlayerSpeed * g_fPhyKartHeight * (fDeltaRank / 16f);
        }
        else
        {
            fDeltaRank = fDeltaRank / 128f;
            if (fDeltaRank < -1f)
            {
                fDeltaRank = -1f;
            }
            newAce = m_fMaxSpeed * 0.9f * fDeltaRank;//差距越大、减速越多 0.9f
        }
        return newAce;
    }

    //计算NPC的速度:比玩家的速度快,赋值给自己
    //提速
    protected float npcCalcAcceleration_3(KartController pPlayer)
    {
        float newAce;
        float fDeltaRank = pPlayer.m_fRankIndex - m_fRankIndex;
        // The threshold is -4 rather than 0, and the absolute gap is used, so a player up to 4
        // behind still yields a positive value. Gap -2 gives 0.125 * m_fMaxSpeed. At -4 or lower,
        // it returns the same clamped slowdown as npcCalcAcceleration_2.
        if (fDeltaRank > -4f)//追赶
        {
            newAce = m_fMaxSpeed * (Mathf.Abs(fDeltaRank) / 16f);//差距约大、提速越多
        }
        else//减速
        {
            fDeltaRank = fDeltaRank / 128f;
            if (fDeltaRank < -1f)
            {
                fDeltaRank = -1f;
            }
            newAce = m_fMaxSpeed * 0.9f * fDeltaRank;
        }
        return newAce;
    }

    //计算NPC的速度:不一样塞
    protected float npcCalcAcceleration_Fast(KartController pPlayer)
    {
        // When the player is ahead, the result is m_fMaxSpeed * 3.75 * gap/128, with no cap; gap
        // 32 gives 0.9375 * m_fMaxSpeed. Otherwise it returns the clamped slowdown, so the
        // callers' target speed of m_fMaxSpeed plus this never goes below 0.1 * m_fMaxSpeed.
        float newAce;
        float fDeltaRank = pPlayer.m_fRankIndex - m_fRankIndex;
        if (fDeltaRank > 0f)//追赶
        {
            newAce = m_fMaxSpeed * 3.75f * (fDeltaRank / 128f);//差距约大、提速越多
        }
        else//减速
        {
            fDeltaRank = fDeltaRank / 128f;
            if (fDeltaRank < -1f)
            {
                fDeltaRank = -1f;
            }
            newAce = m_fMaxSpeed * 0.9f * fDeltaRank;
        }
        return newAce;
    }

    /// <summary>
    /// Effect slot 0 holds the single run effect. Any existing one is finalized before it is
    /// replaced, which also happens when Cmd_PlayerCloseEnd calls this again. Type 0 and unlisted
    /// values install updateRun0, 1 installs updateRun1 and 3 installs updateRun2. Type 4 installs
    /// updateRun4 at the player's speed, and type 2 installs updateInterceptor at 1.025 times the
    /// player's speed.
    /// </summary>
    protected override void setDefaultEffect()
    {
        int eff_index = 0;

        if (m_pEffects[eff_index] != null)
            m_pEffects[eff_index].EffFinalize();

        switch (m_nRunnerFnType)
        {
            case 0:
                m_pEffects[eff_index] = new KartEffects.KartRunEffect(this, updateRun0);
                break;
            case 1:
                m_pEffects[eff_index] = new KartEffects.KartRunEffect(this, updateRun1);
                break;
            case 3:
                m_pEffects[eff_index] = new KartEffects.KartRunEffect(this, updateRun2);
                break;
            case 4:
                m_fMaxSpeed = m_fPlayerSpeed;
                m_pEffects[eff_index] = new KartEffects.KartRunEffect(this, updateRun4);
                break;
            case 2:
                m_fMaxSpeed = m_fPlayerSpeed * 1.025f;
                m_pEffects[eff_index] = new KartEffects.KartRunEffect(this, updateInterceptor);
                break;
            default:
                m_pEffects[eff_index] = new KartEffects.KartRunEffect(this, updateRun0);
                break;
        }
    }

    /// <summary>
    /// Keeps the kart near the current waypoint line and drives at m_fMaxSpeed. The other run
    /// methods repeat the same lateral and move steps.
    /// </summary>
    public void updateRun0(float fDelta)//直进,配合弯道
    {
        RoadInfo.WPInfo pCurrentWayPt = getCurrentWayPt();

        //位于路线的左边还是右边
        Vector3 v3p2dircross = Vector3.Cross(transform.position - pCurrentWayPt.position, pCurrentWayPt.direction);
        // Perpendicular distance of the kart from the waypoint's line: |(p - w) × d| / |d|.
        float fDist = Vector3.Magnitude(v3p2dircross) / pCurrentWayPt.direction.magnitude;
        // There is no correction within 2.5 units of the line; beyond that, the value grows by 1
        // per 2.5 units. Example: 5 units gives 1, so m_velocity.x becomes ±0.5 below.
        float fAngle = (fDist - 2.5f) / 2.5f;
        if (fAngle < 0f)
        {
            fAngle = 0f;
        }

        // The y sign of the cross product picks the side. The value stays positive for y above 0
        // and is negated otherwise, including y exactly 0.
        if (v3p2dircross.y > 0f)
        {
        }
        else
        {
            fAngle = -fAngle;
        }

        m_velocity.x = fAngle * 0.5f;

        updateVelocity(m_fMaxSpeed, 0f, m_pfAcceleration);
        // Applied after updateVelocity, so the lateral push scales with forward speed: at z 30 it
        // is unchanged, and at z 15 it is halved.
        m_velocity.x *= m_velocity.z / 30f;
        // The physics body moves first, then UpdateMod poses the model. The road tilt and lift
        // below are added on top of that pose.
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);
        // m_fRoadRotX is treated as radians: 57.29578 converts it to degrees, and the model is
        // lifted 0.15 units per radian.
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }

    /// <summary>
    /// Same steps as updateRun0, except for the target speed.
    /// </summary>
    public void updateRun1(float fDelta)//冲刺
    {
        RoadInfo.WPInfo pCurrentWayPt = getCurrentWayPt();

        //位于路线的左边还是右边
        Vector3 v3p2dircross = Vector3.Cross(transform.position - pCurrentWayPt.position, pCurrentWayPt.direction);
        float fDist = Vector3.Magnitude(v3p2dircross) / pCurrentWayPt.direction.magnitude;
        float fAngle = (fDist - 2.5f) / 2.5f;
        if (fAngle < 0f)
        {
            fAngle = 0f;
        }

        if (v3p2dircross.y > 0f)
        {
        }
        else
        {
            fAngle = -fAngle;
        }

        m_velocity.x = fAngle * 0.5f;

        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();
        float addAcc = npcCalcAcceleration_Add(player);
        float maxNewSpeed = m_fMaxSpeed + addAcc;
        // The target is m_fMaxSpeed plus npcCalcAcceleration_Add, capped at twice m_fPlayerSpeed.
        // Example: max 20, player 30, gap 64 adds 60, and 80 is cut to 60.
        if (maxNewSpeed > m_fPlayerSpeed * 2f)
        {
            maxNewSpeed = m_fPlayerSpeed * 2f;
        }
        updateVelocity(maxNewSpeed, 0f, m_pfAcceleration);
        m_velocity.x *= m_velocity.z / 30f;
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }

    public void updateRun2(float fDelta)//横向拦截
    {
        RoadInfo.WPInfo pCurrentWayPt = getCurrentWayPt();

        //位于路线的左边还是右边
        Vector3 v3p2dircross = Vector3.Cross(transform.position - pCurrentWayPt.position, pCurrentWayPt.direction);
        float fDist = Vector3.Magnitude(v3p2dircross) / pCurrentWayPt.direction.magnitude;
        float fAngle = (fDist - 2.5f) / 2.5f;
        if (fAngle < 0f)
        {
            fAngle = 0f;
        }

        if (v3p2dircross.y > 0f)
        {
        }
        else
        {
            fAngle = -fAngle;
        }

        m_velocity.x = fAngle * 0.5f;

        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();
        float addAcc = npcCalcAcceleration_2(player);
        // A positive value goes in as updateVelocity's second argument, with the target left at
        // m_fMaxSpeed. A zero or negative value lowers the target speed instead.
        if ((addAcc) > 0f)
        {
            updateVelocity(m_fMaxSpeed, addAcc, m_pfAcceleration);
        }
        else
        {
            updateVelocity(m_fMaxSpeed + addAcc, 0f, m_pfAcceleration);
        }
        m_velocity.x *= m_velocity.z / 30f;
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }

    /// <summary>
    /// A three-state machine in m_nRunnerState4. A transition chosen on this call takes effect only
    /// on the next call, because the current branch still calls updateVelocity.
    /// </summary>
    public void updateRun4(float fDelta)//AI听话不开挂
    {
        RoadInfo.WPInfo pCurrentWayPt = getCurrentWayPt();

        //位于路线的左边还是右边
        Vector3 v3p2dircross = Vector3.Cross(transform.position - pCurrentWayPt.position, pCurrentWayPt.direction);
        float fDist = Vector3.Magnitude(v3p2dircross) / pCurrentWayPt.direction.magnitude;
        float fAngle = (fDist - 2.5f) / 2.5f;
        if (fAngle < 0f)
        {
            fAngle = 0f;
        }

        if (v3p2dircross.y > 0f)
        {
        }
        else
        {
            fAngle = -fAngle;
        }

        m_velocity.x = fAngle * 0.5f;

        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();

        float fDeltaRank = player.m_fRankIndex - m_fRankIndex;
        float fDeclare = 6f;
        switch (m_nRunnerState4)
        {
            case 0:
                {
                    // The player leading by more than 1 starts catch-up; trailing by more than 2
                    // starts holding back.
                    if (fDeltaRank > 1)
                    {
                        m_nRunnerState4 = 1;
                    }
                    else if (fDeltaRank < -2)
                    {
                        m_nRunnerState4 = 2;
                    }

                    updateVelocity(m_fMaxSpeed, 0, m_pfAcceleration);
                    break;
                }
            case 1:
                {
                    // -fDeclare*0.1 is -0.6, so catch-up ends once the player trails by more than
                    // 0.6.
                    if (fDeltaRank < -fDeclare * 0.1f)
                    {
                        m_nRunnerState4 = 0;
                    }
                    // The extra force is m_fMaxSpeed * |gap|/80, clamped to between 0.15 and 3
                    // times m_fMaxSpeed. Example: gap 8 gives 0.1, which rises to 0.15.
                    updateVelocity(m_fMaxSpeed, m_fMaxSpeed * Mathf.Clamp(Mathf.Abs(fDeltaRank) / 80f, 0.15f, 3f), m_pfAcceleration);
                    break;
                }
            case 2:
                {
                    // fDeclare*2.5 is 15: holding back ends only once the player leads by more
                    // than 15.
                    if (fDeltaRank > fDeclare * 2.5f)
                    {
                        m_nRunnerState4 = 0;
                    }

                    // The target drops by |gap|/160 of m_fMaxSpeed, at most 55%. Example: gap -40
                    // gives 0.75 * m_fMaxSpeed.
                    updateVelocity(m_fMaxSpeed - m_fMaxSpeed * (Mathf.Clamp(Mathf.Abs(fDeltaRank) / 160, 0f, 0.55f)), 0, m_pfAcceleration);
                    break;
                }
        }

        m_velocity.x *= m_velocity.z / 30f;
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }

    /// <summary>
    /// Same body as updateRun4, sharing m_nRunnerState4, so both continue one state machine.
    /// </summary>
    public void updateRun5(float fDelta)//听话不开挂
    {
        RoadInfo.WPInfo pCurrentWayPt = getCurrentWayPt();

        //位于路线的左边还是右边
        Vector3 v3p2dircross = Vector3.Cross(transform.position - pCurrentWayPt.position, pCurrentWayPt.direction);
        float fDist = Vector3.Magnitude(v3p2dircross) / pCurrentWayPt.direction.magnitude;
        float fAngle = (fDist - 2.5f) / 2.5f;
        if (fAngle < 0f)
        {
            fAngle = 0f;
        }

        if (v3p2dircross.y > 0f)
        {
        }
        else
        {
            fAngle = -fAngle;
        }

        m_velocity.x = fAngle * 0.5f;

        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();

        float fDeltaRank = player.m_fRankIndex - m_fRankIndex;
        float fDeclare = 6f;
        switch (m_nRunnerState4)
        {
            case 0:
                {
                    if (fDeltaRank > 1)
                    {
                        m_nRunnerState4 = 1;
                    }
                    else if (fDeltaRank < -2)
                    {
                        m_nRunnerState4 = 2;
                    }

                    updateVelocity(m_fMaxSpeed, 0, m_pfAcceleration);
                    break;
                }
            case 1:
                {
                    if (fDeltaRank < -fDeclare * 0.1f)
                    {
                        m_nRunnerState4 = 0;
                    }
                    updateVelocity(m_fMaxSpeed, m_fMaxSpeed * Mathf.Clamp(Mathf.Abs(fDeltaRank) / 80f, 0.15f, 3f), m_pfAcceleration);
                    break;
                }
            case 2:
                {
                    if (fDeltaRank > fDeclare * 2.5f)
                    {
                        m_nRunnerState4 = 0;
                    }

                    updateVelocity(m_fMaxSpeed - m_fMaxSpeed * (Mathf.Clamp(Mathf.Abs(fDeltaRank) / 160, 0f, 0.55f)), 0, m_pfAcceleration);
                    break;
                }
        }

        m_velocity.x *= m_velocity.z / 30f;
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }

    //追击玩家
    protected void huntPlayer(KartController pPlayer, Vector3 vP2N, float fP2NDst)
    {
        // Force scales with closeness: at distance 3 it is a random value up to 1.75 *
        // m_fMaxSpeed. It turns negative beyond distance 6.
        float fForce = m_fMaxSpeed * Random.Range(0f, 3.5f) * (6 - fP2NDst) / 6f;

        updateVelocity(m_fMaxSpeed, fForce, m_pfAcceleration);

        Transform apTran = transform;
        Transform akTran = m_gmKart.transform;
        // Aims at a point 2 units ahead along the player's own forward axis.
        Vector3 vDiff = pPlayer.transform.TransformPoint(0, 0, 2f) - apTran.position;

        Quaternion qPass = Quaternion.LookRotation(vDiff);

        // Turns 7.5% of the way toward that aim on each call.
        Quaternion rot = Quaternion.Lerp(apTran.rotation, qPass, 0.075f);
        apTran.rotation = rot;

        akTran.rotation = apTran.rotation;
        // The model copies the physics rotation and sits at the physics position plus
        // g_vPhy2ModAddPos.
        akTran.position = apTran.position + SteerCtrl.g_vPhy2ModAddPos;
    }

    protected Vector3 getInterceptorTarget(KartController pPlayer, out bool bOK)
    {
        Transform tarTrn = pPlayer.transform;
        Transform meTrn = transform;
        Vector3 vTarget;

        // Looks 1 to 4 waypoints ahead, depending on the player's speed factor. Example: a factor
        // of 1.0 gives (int)2.25 = 2.
        int offIndex = Mathf.Clamp((int)(1.25f + pPlayer.GetCurrentSpeedFactor()), 1, 4);
        RoadInfo.WPInfo currWayPt = getForwardWayPt(offIndex);
        // No waypoint that far ahead makes bOK false, and callers fall back to runByDirection.
        if (currWayPt == null)
        {
            bOK = false;
            return Vector3.zero;
        }

        RoadInfo.WPInfo pWayPoint = pPlayer.getCurrentWayPt();
        // The player's perpendicular distance from its own current waypoint line, by the same
        // cross-product method as the run methods.
        Vector3 v3p2dircross = tarTrn.position - pWayPoint.position;
        v3p2dircross = Vector3.Cross(v3p2dircross, pWayPoint.direction);
        float fDist2WayPoint = Vector3.Magnitude(v3p2dircross) / pWayPoint.direction.magnitude;
        // The target copies that lateral offset onto the waypoint ahead. The side is chosen by the
        // y sign, and Cross(d, up) and Cross(d, down) point in opposite directions. Within ±0.01
        // the target is the waypoint itself.
        if (v3p2dircross.y > 0.01f)
        {
            vTarget = Vector3.Cross(currWayPt.direction, Vector3.up).normalized * fDist2WayPoint + currWayPt.position;
        }
        else if (v3p2dircross.y < -0.01f)
        {
            vTarget = Vector3.Cross(currWayPt.direction, Vector3.down).normalized * fDist2WayPoint + currWayPt.position;
        }
        else
        {
            vTarget = currWayPt.position;
        }

        bOK = true;
        return vTarget;
    }
    /// <summary>
    /// The target speed is m_fMaxSpeed plus npcCalcAcceleration_Fast, then come the same move, tilt
    /// and shadow steps as the run methods. m_velocity.x is not recomputed here; whatever value it
    /// holds is scaled by z/30.
    /// </summary>
    protected void runByDirection(KartController pPlayer, float fDelta)
    {
        updateVelocity(m_fMaxSpeed + npcCalcAcceleration_Fast(pPlayer), 0f, m_pfAcceleration);
        m_velocity.x *= m_velocity.z / 30f;
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }
    /// <summary>
    /// Drives toward vTarget by yawing the physics transform, then moves and poses the kart.
    /// </summary>
    protected void runByTarget(ref SteerArg arg, KartController pPlayer, ref Vector3 vTarget, float fDelta)
    {
        updateVelocity(m_fMaxSpeed + npcCalcAcceleration_Fast(pPlayer), 0f, m_pfAcceleration);

        RoadInfo.WPInfo currWayPt = arg.m_pController.getCurrentWayPt();

        //偏航修正
        Vector3 vDir = arg.m_pTrnPhy.InverseTransformDirection(vTarget - transform.position);
        Vector3 vDir1 = Vector3.forward;

        float fDrt = SteerCtrl.degreeZX(ref vDir, ref vDir1);

        // Turns by ±fDrt, blended by 0.09 times the speed factor, so faster karts turn more per
        // call. At x exactly 0 there is no turn.
        if (vDir.x > 0)
        {
            arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation, arg.m_pTrnPhy.rotation * Quaternion.Euler(0, fDrt, 0), 0.09f * GetCurrentSpeedFactor());
        }
        else if (vDir.x < 0)
        {
            arg.m_pTrnPhy.rotation = Quaternion.Lerp(arg.m_pTrnPhy.rotation, arg.m_pTrnPhy.rotation * Quaternion.Euler(0, -fDrt, 0), 0.09f * GetCurrentSpeedFactor());
        }

        // Callers pass m_pSteerArg[0] as arg, so MovePhy sees the rotation just set.
        m_pSteerCtrl.MovePhy(m_pSteerArg, ref m_velocity, 0f, fDelta, false);

        Quaternion rotationLeanByAcceleration;
        m_pSteerCtrl.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform, 0f, fDelta, out rotationLeanByAcceleration);

        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0);
        updateKartShadow(ref rotationLeanByAcceleration);
    }
    public void updateInterceptor(float fDelta)//横向拦截
    {
        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();
        float fDeltaRank = player.m_fRankIndex - m_fRankIndex;
        // Within 12 rank units either way, the kart heads for the interception point; farther
        // away, it just follows the road.
        if (fDeltaRank > -12 && fDeltaRank < 12)
        {
            bool bOK;
            Vector3 vTarget = getInterceptorTarget(player, out bOK);
            if (bOK)
            {
                runByTarget(ref m_pSteerArg[0], player, ref vTarget, fDelta);
            }
            else
            {
                runByDirection(player, fDelta);
            }
        }
        else
        {
            runByDirection(player, fDelta);
        }
    }

    /// <summary>
    /// Sets the lateral push like the run methods, then picks a movement by rank gap. Only -4 to 4
    /// targets anything: below -2.5 it aims at the interception point, above 2.5 at the player's
    /// position, and in between and outside that band it follows the road.
    /// </summary>
    public void updateCorvette(float fDelta)
    {
        RoadInfo.WPInfo pCurrentWayPt = getCurrentWayPt();

        //位于路线的左边还是右边
        Vector3 v3p2dircross = Vector3.Cross(transform.position - pCurrentWayPt.position, pCurrentWayPt.direction);
        float fDist = Vector3.Magnitude(v3p2dircross) / pCurrentWayPt.direction.magnitude;
        float fAngle = (fDist - 2.5f) / 2.5f;
        if (fAngle < 0f)
        {
            fAngle = 0f;
        }

        if (v3p2dircross.y > 0f)
        {
        }
        else
        {
            fAngle = -fAngle;
        }

        m_velocity.x = fAngle * 0.5f;

        KartController player = (KartController)RoadInfo.g_currentRoad.GetPlayer();
        float fDeltaRank = player.m_fRankIndex - m_fRankIndex;
        if (fDeltaRank < -16f)//需望尘莫及
        {
            runByDirection(player, fDelta);
        }
        else if (fDeltaRank < -4)//只能在后面追
        {
            runByDirection(player, fDelta);
        }
        else if (fDeltaRank < 4)//近程搜索
        {
            Transform playerTrn = player.transform;
            Transform kartTrn = transform;
            if (fDeltaRank < -2.5f)//加速
            {
                bool bOK;
                Vector3 vTarget = getInterceptorTarget(player, out bOK);
                if (bOK)
                {
                    runByTarget(ref m_pSteerArg[0], player, ref vTarget, fDelta);
                }
                else
                {
                    runByDirection(player, fDelta);
                }
            }
            else if (fDeltaRank > 2.5f)//减速
            {
                Vector3 vTarget = playerTrn.position;
                runByTarget(ref m_pSteerArg[0], player, ref vTarget, fDelta);
            }
            else//匀速前进
            {
                runByDirection(player, fDelta);
            }
        }
        else if (fDeltaRank < 16f)
        {
            runByDirection(player, fDelta);
        }
        else
        {
            runByDirection(player, fDelta);
        }
    }

    public override void ColliderUpdate(float fDelta)
    {
        // Base update first, then wheel spin from the forward speed.
        base.ColliderUpdate(fDelta);
        updateWheel(m_pWheels, 0f, m_velocity.z, this.transform);
    }

    protected void updateWheel(Transform[] wheels, float fLR, float fSpeed, Transform chassisTrn)
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            // Spin angle per call is g_fPhyKartHeight times the forward speed, about each wheel's
            // local x axis.
            wheels[i].Rotate(g_fPhyKartHeight * fSpeed, 0, 0);
        }
    }
    public override void PlayEffect_Crashed(ref Vector3 worldPos)
    {
        // The contact point is not used; only the crash effect is queued.
        putEffect(nEffect_Crashed, null, null);
    }
    public override void onContact(Collider contactObj, ControllerColliderHit hitObj)
    {
        Transform kartTrn = transform;
        GameObject pGameObj = contactObj.gameObject;

        switch (pGameObj.tag)
        {
            case "WMZ_ForkEnt":
                onContact_ForkEnt(pGameObj);
                break;
            case "WMZ_Rail":
                // Below z 35, rail contact boosts speed by 10%. A result above 1.25 * m_fMaxSpeed
                // drops to m_fMaxSpeed. Example: max 20, z 24 becomes 26.4, which exceeds 25 and
                // is set to 20.
                onContact_Rail(0.5f);
                if (m_velocity.z < 35f)
                {
                    m_velocity.z *= 1.1f;
                    if (m_velocity.z > m_fMaxSpeed * 1.25f)
                        m_velocity.z = m_fMaxSpeed;
                }
                break;
            case "WMZ_Road":
                break;
            case "WMZ_QuaterPipe":
                onContact_QuaterPipe(pGameObj);
                break;
            case "WMZ_AI":
                {
                    Vector3 colPos = hitObj.point;
                    KartController target = getComponentIKartObj(pGameObj, (int)KartType.KT_NPC1);
                    onContact_AIVSAI(this, target, colPos);
                    break;
                }
            case "WMZ_Player":
                // Only this branch checks hitObj for null.
                if (hitObj != null)
                {
                    Vector3 colPos = hitObj.point;
                    KartController target = getComponentIKartObj(pGameObj, (int)KartType.KT_PLAYER);
                    // The kart type reported to the player follows this controller's tag: WMZ_AI2
                    // gives KT_NPC2, WMZ_Police gives 0, and WMZ_AI or any other tag gives
                    // KT_NPC1.
                    if (m_pController.tag.Equals("WMZ_AI"))
                    {
                        target.OnAIContactPlayer(this, colPos, (int)KartType.KT_NPC1);
                    }
                    else if (m_pController.tag.Equals("WMZ_AI2"))
                    {
                        target.OnAIContactPlayer(this, colPos, (int)KartType.KT_NPC2);
                    }
                    else if (m_pController.tag.Equals("WMZ_Police"))
                    {
                        target.OnAIContactPlayer(this, colPos, 0);
                    }
                    else
                    {
                        target.OnAIContactPlayer(this, colPos, (int)KartType.KT_NPC1);
                    }
                }
                break;
            case "WMZ_DynamicObstacle":
                onContact_DynamicObstacle(hitObj);
                break;
            case "WMZ_DynamicObstacle2":
                onContact_DynamicObstacle2(hitObj);
                break;
            case "WMZ_Police":
                {
                    Vector3 colPos = hitObj.point;
                    KartController target = getComponentIKartObj(pGameObj, 2);
                    onContact_Kart2Police(this, target, colPos);
                    break;
                }
            default:
                break;
        }
    }
    public override int RunCommand(objCmd cmd, ref cmdData dt)
    {
        switch (cmd)
        {
            case objCmd.Cmd_ContactAdjSpeed:
                // Scales speed by dt.f1 and caps it at 155.
                m_velocity.z *= dt.f1;
                if (m_velocity.z > 155f)
                    m_velocity.z = 155f;
                break;
            case objCmd.Cmd_OnRaceStart:
                // Each NPC starts the race at a random 10% to 25% of m_fMaxSpeed.
                m_velocity.z = m_fMaxSpeed * Random.Range(0.1f, 0.25f);
                break;

            case objCmd.Cmd_UpdateAudioCfg:
                break;
            case objCmd.Cmd_OnEnable:
                {
                    break;
                }
            case objCmd.Cmd_OnRaceOver:
                break;
            case objCmd.Cmd_PlayerCloseEnd:
                // Switches to type 0 (updateRun0) and never lowers m_fMaxSpeed, only raises it to
                // the player's speed.
                if (m_fMaxSpeed < m_fPlayerSpeed)
                {
                    m_fMaxSpeed = m_fPlayerSpeed;
                }
                m_nRunnerFnType = 0;
                setDefaultEffect();
                break;
            case objCmd.Cmd_UpdateNpcTips:
                {
                    // f1 below -0.1 hides the readout and above 0.1 shows it. Values in between
                    // update the digits from the distance to dt.pAny, which must then be a
                    // KartController.
                    if (dt.f1 < -0.1f)
                    {
                        if (distanceRoot != null)
                        {
                            distanceRoot.gameObject.SetActive(false);
                        }
                    }
                    else if (dt.f1 > 0.1f)
                    {
                        if (distanceRoot != null)
                        {
                            distanceRoot.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        KartController _player = dt.pAny as KartController;
                        float dist = Vector3.Distance(transform.position, _player.transform.position);
                        int[] nums = new int[3];
                        int num = (int)dist;
                        // Distances above 999 only clamp num and leave the sprites as they were.
                        // Zero or less hides the readout.
                        if (num > 999)
                        {
                            num = 999;
                        }
                        else if (num <= 0)
                        {
                            num = 0; if (distanceRoot != null)
                            {
                                distanceRoot.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            // The readout grows with distance, at least 20. Example: num 50 gives
                            // 50 * g_fPhyKartHeight, raised to 20 if smaller.
                            float scale = num * g_fPhyKartHeight;
                            if (scale < 20f)
                            {
                                scale = 20f;
                            }
                            distanceAiSprite[0].transform.parent.localScale = new Vector3(scale, scale, 0);
                            CommAlg.NumberDivider.Divide_RAlign(num, nums);
                            // nums[i] goes to sprite Length-1-i, so nums[0] lands on index 2. Only
                            // indices 0 and 1 are reactivated; index 2 keeps the state it was
                            // given at initialization.
                            for (int i = 0; i < distanceAiSprite.Length; i++)
                            {
                                if (distanceAiSprite[distanceAiSprite.Length - 1 - i] != null)
                                {
                                    if (i != distanceAiSprite.Length - 1)
                                    {
                                        distanceAiSprite[i].gameObject.SetActive(true);
                                    }
                                    distanceAiSprite[distanceAiSprite.Length - 1 - i].spriteName = "car_youxinei_qianchezi_" + nums[i];
                                }
                            }
                            // One-digit distances hide index 1 and move the digit group to x
                            // -1766; otherwise it sits at -1246. The y and z positions are kept.
                            if (num < 10)
                            {
                                distanceAiSprite[1].gameObject.SetActive(false);
                                float _temp = distanceAiSprite[0].transform.parent.localPosition.x;
                                distanceAiSprite[0].transform.parent.localPosition = new Vector3(-1766f, distanceAiSprite[0].transform.parent.localPosition.y, distanceAiSprite[0].transform.parent.localPosition.z);
                            }
                            else
                            {
                                distanceAiSprite[0].transform.parent.localPosition = new Vector3(-1246f, distanceAiSprite[0].transform.parent.localPosition.y, distanceAiSprite[0].transform.parent.localPosition.z);
                            }
                        }
                    }
                    break;
                }
            default:
                base.RunCommand(cmd, ref dt);
                break;
        }
        // Returns 1 for every command, including those passed to the base.
        return 1;
    }

    /// <summary>
    /// Zeroes the rank index and drops the kart 10000 units below its position.
    /// </summary>
    public override void PlayEffect_Eliminated()
    {
        m_fRankIndex = 0;
        transform.Translate(0, -10000, 0);
    }
}

/// <summary>
/// An NPC that also rewards the player when it crashes.
/// </summary>
public class NpcController2 : NpcController
{
    public override void PlayEffect_Crashed(ref Vector3 worldPos)
    {

        base.PlayEffect_Crashed(ref worldPos);
        IKartObj player = RoadInfo.g_currentRoad.GetPlayer();
        // Sends the player Cmd_IncCoin with a random amount between 100 and 300, after the base
        // crash effect.
        cmdData _coinCmd = new cmdData(Random.RandomRange(100f, 300f));
        player.RunCommand(objCmd.Cmd_IncCoin, ref _coinCmd);
    }
}
