/*
 * Runs a timed checkpoint race: the player starts with a time allowance and must cross the level's
 * checkpoint lines before it runs out. OnRacerInitialized builds the lines, their models and the
 * counter display, and OnRaceBegin shows the models and starts the clock. Each waypoint pass
 * searches ahead for a crossed line, advances the index, adds that line's bonus time and moves or
 * clears race markers. OnRacerPositionUpdate drains the clock every frame and reports a loss at
 * zero, while crossing the last line reports a win.
 */
using UnityEngine;
using System;


public class CheckPtMode2EvtHandler : BaseEvtHandler2
{
    /// <summary>
    /// Seconds left to race; drained only while the status is Playing and topped up by each crossed
    /// line's fData.
    /// </summary>
    protected float m_fTimeRest;

    protected checkLnData[] m_allLns;
    protected int m_nCurrentLnIndex;

    protected RaceStatus m_nRaceStatus;
    protected GameObject[] m_pArrayChkLnMod;

    public override int GetCheckPointCnt()
    {
        return m_allLns.Length;
    }

    protected GameEndData getEndData()
    {
        GameEndData data = new GameEndData(m_fTimeRest, m_nCurrentLnIndex, m_allLns.Length);
        return data;
    }

    /// <summary>
    /// Scans forward from nFrom and returns the first index whose line's Equals(player) is true, or
    /// -1 when none is. A match further ahead is accepted, so lines in between are skipped rather
    /// than blocking progress.
    /// </summary>
    protected int chkPlayerPassCheckLn(IKartObj player, checkLnData[] allLn, int nFrom)
    {
        //from wayPtIndex to checkLnIndex
        for (; nFrom < allLn.Length; nFrom++)
        {
            if (allLn[nFrom].Equals(player))
            {
                return nFrom;
            }
        }

        return -1;
    }

    public override void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj)
    {
        m_fTimeRest = LevelEnsure.levelData.baseRule[3];
        m_nCurrentLnIndex = 0;
        m_nRaceStatus = RaceStatus.Waiting;
        
        buildRaceMarker(startBranch, nInitIndex);

        RoadInfo.BranchInfo[] roadBranchData = RoadInfo.g_currentRoad.roadData;
        WayPointID[] chkPoints = LevelEnsure.getCheckPoints();
        float[] extraData = LevelEnsure.getCheckPointsAddTime(); 
        
        m_allLns = new checkLnData[chkPoints.Length];
        for (int i = 0; i < m_allLns.Length; i++)
        {
            m_allLns[i] = new checkLnData(roadBranchData,
                                            chkPoints[i].nRoadIndex,
                                            chkPoints[i].nBranchID,
                                            chkPoints[i].nWayPtIndex,
                                            extraData[i],
                                            i);                                            
        }
        checkLnData.arrangeCheckLnArray(ref m_allLns, racers[0]);

        GameObject o_tmp = Resources.Load("GameInCheckPoint/CheckPoint") as GameObject;

        checkLnData.loadCheckLnModel(m_allLns, o_tmp, chkPoints.Length, out m_pArrayChkLnMod);

        GameInUI.instance.getedCheckPoint[0].spriteName = "car_youxinei_zi_" + (m_nCurrentLnIndex / 10).ToString();
        GameInUI.instance.getedCheckPoint[1].spriteName = "car_youxinei_zi_" + (m_nCurrentLnIndex % 10).ToString();
        GameInUI.instance.totalCheckPoints[0].spriteName = "car_youxinei_zi_" + (m_allLns.Length - 1) / 10;
        GameInUI.instance.totalCheckPoints[1].spriteName = "car_youxinei_zi_" + (m_allLns.Length - 1) % 10;

        // Models stay hidden during the Waiting phase; OnRaceBegin turns them on.
        for (int i = 0; i < m_pArrayChkLnMod.Length; i++)
            m_pArrayChkLnMod[i].SetActive(false);
    }

    public override float GetTime()
    {
        return m_fTimeRest;
    }

    public override void OnRaceBegin(IKartObj[] racers)
    {
        m_nRaceStatus = RaceStatus.Playing;
        for (int k = 0; k < m_pArrayChkLnMod.Length; k++)
        {
            m_pArrayChkLnMod[k].SetActive(true);
        }
    }


    protected void bonusTime(float fDelta)
    {
        GameInUI.instance.getedCheckPoint[0].spriteName = "car_youxinei_zi_" + (m_nCurrentLnIndex / 10).ToString();
        GameInUI.instance.getedCheckPoint[1].spriteName = "car_youxinei_zi_" + (m_nCurrentLnIndex % 10).ToString();
        // The counter is redrawn before the Finished check, so the last crossing still updates the
        // display while adding no time.
        if (m_nRaceStatus == RaceStatus.Finished)
            return;

        m_fTimeRest += fDelta;

        GameObject res = GameObject.Instantiate(Resources.Load("GameInProp/PassCheckPoint") as GameObject) as GameObject;
        res.transform.parent = GameObject.Find("Container").transform;
        res.transform.localPosition = Vector3.zero;
        res.transform.localScale = Vector3.one;
        // The popup shows whole seconds only; a bonus of 7.8 displays as 7.
        int iShowTime = (int)fDelta;
        res.GetComponent<DestroySelf>().SetAddTime(iShowTime);
    }

    public override void OnPlayerPassingWayPoint(IKartObj player)
    {
        if (m_nRaceStatus == RaceStatus.Finished)
            return;

        // The search starts after the line passed last, so crossing it again adds no time.
        int result = chkPlayerPassCheckLn(player, m_allLns, m_nCurrentLnIndex + 1);

        if (result >= 0)
        {
            // remove used
            m_nCurrentLnIndex = result;

            cmdData dt;
            dt.pAny = null;
            dt.f1 = result;
            player.RunCommand(objCmd.Cmd_CrossCheckPt, ref dt);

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
                // Status is set to Finished first, so the bonusTime call that follows only
                // refreshes the counter.
                makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
            }
            else if (result == 1)
            {
                disableAllMarker();
            }
            bonusTime(m_allLns[result].fData);
        }
    }

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        if (m_nRaceStatus == RaceStatus.Playing)
        {
            m_fTimeRest -= fDelta;
            // Running out is a loss; Finished stops further draining and makes later crossings
            // return early.
            if (m_fTimeRest < 0)
            {
                makeGameOver(false, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
                m_nRaceStatus = RaceStatus.Finished;
            }
            else
            {
            }
        }
    }

    public override IKartObj[] CreateRacers()
    {
        return createRacers<PlayerController, NpcController>(1);
    }
}
