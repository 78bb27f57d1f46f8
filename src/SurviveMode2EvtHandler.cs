using UnityEngine;
using System;
using System.Collections.Generic;


public class SurviveMode2EvtHandler : BaseEvtHandler2
{
    /// <summary>
    /// Per-racer HP and damage cooldown; HP starts at 1, and each hit sets a 0.5 s window in which
    /// Delay is true.
    /// </summary>
    public struct kartExtData
    {
        private float m_fHP;
        public float m_fDelta;

        public void SetDefault()
        {
            m_fHP = 1;
            m_fDelta = 0;
        }

        public bool Delay()
        {
            return m_fDelta > 0;
        }

        public void DecHp(float fHp)
        {
            m_fHP -= fHp;
            m_fDelta = 0.5f;
        }        

        public void Update(float dt)
        {
            m_fDelta -= dt;
        }

        public bool KartAlive()
        {
            return m_fHP > 0;
        }

        /// <summary>
        /// Clamped to 0 for display and end data, since raw HP can go negative.
        /// </summary>
        public float  GetKartHp2()
        {
            return (m_fHP < 0) ? 0 : m_fHP;
        }

        /// <summary>
        /// Marks the kart as handled by setting HP to float.MinValue, so it returns true on the
        /// first call and false afterwards; HP already at or below -1 also returns false.
        /// </summary>
        public bool JustEliminated()
        {
            if (m_fHP > -1)
            {
                m_fHP = float.MinValue;
                return true;
            }

            return false;
        }
    }
    
    protected float                                       m_fTimeElapsed;
    protected SurviveMode2EvtHandler.kartExtData[]        m_extDt;

    protected checkLnData[]                               m_allLns;
    protected int                                         m_nCurrentLnIndex;

    protected BaseEvtHandler2.RaceStatus                  m_nRaceStatus;

    /// <summary>
    /// Copy of the racers array, re-sorted with m_pRankSorter on each playing frame and returned by
    /// GetRankedRacers.
    /// </summary>
    protected IKartObj[]                                  m_rankedRacers;
    protected KartRankSorter                              m_pRankSorter;

    protected int chkPlayerPassCheckLn(IKartObj player, checkLnData[] allLn, int nFrom)
    {
        //from wayPtIndex to checkLnIndex
        for (; nFrom < allLn.Length; nFrom++ )
        {
            if (allLn[nFrom].Equals(player))
            {
                return nFrom;
            }
        }

        return -1;
    }

    protected GameEndData getEndData()
    {
        int rankIndex, rankCnt;
        RoadInfo.g_currentRoad.GetPlayerRankIndex(out rankIndex, out rankCnt);
        GameEndData data = new GameEndData(rankIndex, m_extDt[0].GetKartHp2());
        return data;
    }

    public override IKartObj[] GetRankedRacers()
    {
        return m_rankedRacers;
    }

    public override float GetTime()
    {
        return m_fTimeElapsed;
    }

    public override float GetRacerHP(int nRacerID)
    {
        return m_extDt[nRacerID].GetKartHp2();
    }

    public override void OnRaceBegin(IKartObj[] racers)
    {
        m_nRaceStatus = RaceStatus.Playing;
    }

    public override void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj /* track data*/)
    {
        m_rankedRacers = new IKartObj[racers.Length];        
        racers.CopyTo(m_rankedRacers, 0);

        m_pRankSorter = new KartRankSorter();

        m_extDt = new SurviveMode2EvtHandler.kartExtData[racers.Length];
        for (int i = 0; i < m_extDt.Length; i++)
        {
            m_extDt[i].SetDefault();
        }

        m_nCurrentLnIndex = 0;
        m_nRaceStatus = RaceStatus.Waiting;
        
        buildRaceMarker(startBranch, nInitIndex);

        RoadInfo.BranchInfo[] roadBranchData = RoadInfo.g_currentRoad.roadData;
        WayPointID[] chkPoints = LevelEnsure.getCheckPoints();
        m_allLns = new checkLnData[chkPoints.Length];
        for (int i = 0; i < m_allLns.Length; i++)
        {
            m_allLns[i] = new checkLnData(roadBranchData,
                                            chkPoints[i].nRoadIndex,
                                            chkPoints[i].nBranchID,
                                            chkPoints[i].nWayPtIndex,
                                            0,
                                            i);                                            
        }

        checkLnData.arrangeCheckLnArray(ref m_allLns, racers[0]);

        checkLnData[] arrayExtend;
        arrayExtend = new checkLnData[m_allLns.Length + 1];
        Array.Copy(m_allLns, arrayExtend, m_allLns.Length);

        arrayExtend[m_allLns.Length] = m_allLns[0];

        m_allLns = arrayExtend;

        GameObject[] pAllChkLnMod;
        // The count passed is chkPoints.Length, not the extended length, and the output models are
        // not kept.
        checkLnData.loadCheckLnModel(m_allLns, null, chkPoints.Length, out pAllChkLnMod);

        // set hp status
        float nurbsHp = m_extDt[0].GetKartHp2();
        // The bar's x scale is the player's HP, 1 at the start.
        GameInUI.instance.carHp.transform.localScale = new Vector3(nurbsHp, 1, 1);
    }

    public override void OnPlayerPassingWayPoint(IKartObj player)
    {
        if (m_nRaceStatus == RaceStatus.Finished)
            return;

        int result = chkPlayerPassCheckLn(player, m_allLns, m_nCurrentLnIndex);

        if (result > 0)
        {
            // remove used
            m_nCurrentLnIndex = result;

            if (result == m_allLns.Length - 2)
            {
                Quaternion q;
                Vector3 v3;
                m_allLns[m_allLns.Length - 1].GetTransform(out q, out v3);
                replaceRaceMarker_Over(ref q, ref v3, player);
            }
            else if (result == m_allLns.Length - 1)
            {
                m_nRaceStatus = RaceStatus.Finished;
                makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
            }
            else if (result == 1)
            {
                disableAllMarker();
            }
        }
    }

    /// <summary>
    /// Outputs the contact point both in world space (A's pose applied to ptOnA) and in B's local
    /// frame. MultiplyVector uses only the rotation part of B's matrix, whose transpose is its
    /// inverse, so with B at (0,0,10) unrotated, a world point (0,0,11) gives (0,0,1).
    /// </summary>
    protected void getABW(IKartObj pA, IKartObj pB, ref Vector3 ptOnA, out Vector3 bPos, out Vector3 wPos)
    {
        Quaternion cqA;
        Vector3 cpA;

        pA.GetRealTransform(out cqA, out cpA);

        wPos = cpA + cqA * ptOnA;   //worldPos

        Quaternion bQ;
        Vector3 bPos_;
        pB.GetRealTransform(out bQ, out bPos_);

        Matrix4x4 matrixLocalOfB = Matrix4x4.TRS(bPos_, bQ, Vector3.one);

        bPos = matrixLocalOfB.transpose.MultiplyVector(wPos - bPos_);
    }

    /// <summary>
    /// Runs Cmd_GetDmgHP on the NPC and applies the value read back from dt.f1: full damage while
    /// the player is on nitro, half otherwise. Kart indexes of 32 or more are ignored.
    /// </summary>
    protected void decNpcHp(bool bPlayerNitro, IKartObj pNpc, ref cmdData dt)
    {
        if (pNpc.m_nKartIndex < 32)
        {
            pNpc.RunCommand(objCmd.Cmd_GetDmgHP, ref dt);

            if (bPlayerNitro)
            {
                m_extDt[pNpc.m_nKartIndex].DecHp(dt.f1);
            }
            else
            {
                m_extDt[pNpc.m_nKartIndex].DecHp(dt.f1 * 0.5f);
            }
        }
    }

    // 1: front, 0: back, -1: side
    protected int decPlayerHp(IKartObj racer, ref Vector3 posOnRacer, ref cmdData dt)
    {
        // The racer's own Cmd_GetDmgHP runs on the same dt, so the value read below is whatever
        // this call leaves in dt.f1.
        racer.RunCommand(objCmd.Cmd_GetDmgHP, ref dt);

        int result;
        // The hit position on the racer picks the damage share: z above 0.3 takes full damage,
        // below -0.25 takes 30%, anything between takes 60%. For a damage of 0.5 hit at z = -0.4,
        // HP drops by 0.15.
        if (posOnRacer.z > 0.3f)
        {
            m_extDt[racer.m_nKartIndex].DecHp(dt.f1);
            result = 1;
            GameObject p = GameObject.Instantiate(Resources.Load("GameInProp/Red") as GameObject) as GameObject;
            p.transform.parent = GameObject.Find("GameInUI Root/Container/CarColliderEffect").transform;
            p.transform.localScale = new Vector3(16, 1, 9);
            p.transform.localEulerAngles = new Vector3(-90, 0, 0);
            p.transform.localPosition = Vector3.zero;
        }
        else if (posOnRacer.z < -0.25f)
        {
            m_extDt[racer.m_nKartIndex].DecHp(dt.f1 * 0.3f);
            result = 0;
            GameObject p = GameObject.Instantiate(Resources.Load("GameInProp/Yellow") as GameObject) as GameObject;
            p.transform.parent = GameObject.Find("GameInUI Root/Container/CarColliderEffect").transform;
            p.transform.localScale = new Vector3(16, 1, 9);
            p.transform.localEulerAngles = new Vector3(-90, 0, 0);
            p.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_extDt[racer.m_nKartIndex].DecHp(dt.f1 * 0.6f);
            result = -1;
            GameObject p = GameObject.Instantiate(Resources.Load("GameInProp/Blue") as GameObject) as GameObject;
            p.transform.parent = GameObject.Find("GameInUI Root/Container/CarColliderEffect").transform;
            p.transform.localScale = new Vector3(16, 1, 9);
            p.transform.localEulerAngles = new Vector3(-90, 0, 0);
            p.transform.localPosition = Vector3.zero;
        }

        // set hp status
        float nurbsHp = m_extDt[racer.m_nKartIndex].GetKartHp2();
        GameInUI.instance.carHp.transform.localScale = new Vector3(nurbsHp, 1, 1);
        return result;
    }

    public override void OnKartContactKart(IKartObj pA, IKartObj pB, ref Vector3 ptOnA, IntPtr ptr)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;
   
        if (pA.m_nKartIndex == 0)
        {
            cmdData dt = cmdData.zero;
            // During the player's 0.5 s cooldown the contact is ignored entirely, so the NPC takes
            // no damage either.
            if (m_extDt[0].Delay())
            {
                return;
            }

            Vector3 posOnB, wPos;
            getABW(pA, pB, ref ptOnA, out posOnB, out wPos);

            KartController k = pA as KartController;            

            decNpcHp(k.IsOnNitro(), pB, ref dt);
            // When the player is pA, ptOnA is already in the player's frame; in the branch below
            // the player is pB, so posOnB from getABW is used instead.
            int result = decPlayerHp(pA, ref ptOnA, ref dt);
            // The damage effect is skipped when this hit has taken the player's HP to zero or
            // below; the loss itself is reported in OnRacerPositionUpdate.
            if (m_extDt[pA.m_nKartIndex].KartAlive())
            {
                k.PlayEffect_Damaged(result, ref wPos);
            }
        }
        else if (pB.m_nKartIndex == 0)
        {
            cmdData dt = cmdData.zero;
            if (m_extDt[0].Delay())
            {
                return;
            }

            Vector3 posOnB, wPos;
            getABW(pA, pB, ref ptOnA, out posOnB, out wPos);

            KartController k = pB as KartController;
            decNpcHp(k.IsOnNitro(), pA, ref dt);
            int result = decPlayerHp(pB, ref posOnB, ref dt);
            if (m_extDt[pB.m_nKartIndex].KartAlive())
            {
                k.PlayEffect_Damaged(result, ref wPos);
            }
        }
        else
        {

        }
    }

    public override void OnPlayerContactRail(IKartObj player, ref Vector3 ptPlayerLocal, IntPtr ptr)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;

        if (player.m_nKartIndex != 0)
        {
            return;
        }

        if (m_extDt[0].Delay())
        {
            return;
        }

        // Rail hits use the same position-based damage, starting from a zeroed dt.
        cmdData dt = cmdData.zero;
        decPlayerHp(player, ref ptPlayerLocal, ref dt);
    }

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;

        Array.Sort(m_rankedRacers, m_pRankSorter);
        m_fTimeElapsed += fDelta;

        // Cooldowns tick before the alive check. The player is entry 0, so a dead player ends the
        // race with a loss on the first iteration and the loop stops before any NPC is updated.
        for (int i = 0; i < m_extDt.Length; i++)
        {
            m_extDt[i].Update(fDelta);
            if (m_extDt[i].KartAlive())
            {
                continue;
            }

            if (i == 0)
            {
                makeGameOver(false, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
                m_nRaceStatus = RaceStatus.Finished;
                break;
            }

            // A dead NPC plays its elimination effect only once, on the frame JustEliminated first
            // returns true.
            if (m_extDt[i].JustEliminated())
            {
                KartController kc = racers[i] as KartController;
                kc.PlayEffect_Eliminated();
            }
        }
    }    
}
