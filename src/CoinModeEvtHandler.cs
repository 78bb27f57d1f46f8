/*
 * Runs a timed coin run over the level's checkpoint lines, where the only way the race ends is the
 * clock running out, and that end is reported as a success. OnRacerInitialized repeats the
 * checkpoint list eight times in sequence, then builds one line per entry. Each waypoint pass
 * looks for a crossed line from the expected index, forwards Cmd_CrossCheckPt with the line index
 * to the player and may grant a one-off item bonus, while OnRacerPositionUpdate drains the clock.
 */
using UnityEngine;
using System;


public class CoinModeEvtHandler : BaseEvtHandler2
{
    protected float m_fTimeRest;

    protected checkLnData[] m_allLns;
    /// <summary>
    /// Index of the next line expected; set to one past the line just crossed, so the same line
    /// cannot match twice.
    /// </summary>
    protected int m_nCurrentLnIndex;

    protected RaceStatus m_nRaceStatus;

    public override int GetCheckPointCnt()
    {
        return m_allLns.Length;
    }

    protected GameEndData getEndData()
    {
        GameEndData data = new GameEndData(m_fTimeRest, m_nCurrentLnIndex, m_allLns.Length);
        return data;
    }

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

        
        // netlength workaround
        int repeat = 8;
        // With 4 check points the arrays hold 32 entries, entry i copying point i % 4, before
        // arrangeCheckLnArray runs.
        WayPointID[] newFormat_chkPoint = new WayPointID[chkPoints.Length * repeat];
        float[] newFormat_extra = new float[extraData.Length * repeat];
        for (int i = 0; i < repeat; i++)
        {
            Array.Copy(chkPoints, 0, newFormat_chkPoint, i * chkPoints.Length, chkPoints.Length);
            Array.Copy(extraData, 0, newFormat_extra, i * extraData.Length, extraData.Length);
        }
        chkPoints = newFormat_chkPoint;
        extraData = newFormat_extra;

        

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
    }

    public override float GetTime()
    {
        return m_fTimeRest;
    }

    public override void OnRaceBegin(IKartObj[] racers)
    {
        m_nRaceStatus = RaceStatus.Playing;
    }


    protected void incRoadBonus(int nCnt)
    {
        GameObject res = GameObject.Instantiate(Resources.Load("GameInProp/TwoRewardObj") as GameObject) as GameObject;
        res.transform.parent = GameObject.Find("GameInUI Root/Container").transform;
        res.transform.localScale = Vector3.one;
    }

    protected void onCrossCheckPoint(float fDelta) {
        if (m_nRaceStatus == RaceStatus.Finished)
            return;

        if (m_nCurrentLnIndex - 1 == 5)
        {
            incRoadBonus(2);
            RoadInfo.g_currentRoad.RaceItemAddValue(2);
        }
    }

    public override void OnPlayerPassingWayPoint(IKartObj player)
    {
        if (m_nRaceStatus == RaceStatus.Finished)
            return;

        // The search includes the current index, since that index already points past the last
        // crossed line; once it reaches Length, nothing more matches.
        int result = chkPlayerPassCheckLn(player, m_allLns, m_nCurrentLnIndex);

        if (result >= 0)
        {
            // remove used
            m_nCurrentLnIndex = result + 1;

            cmdData dt;
            dt.pAny = null;
            dt.f1 = result;
            player.RunCommand(objCmd.Cmd_CrossCheckPt, ref dt);

            if (result == 1)
            {
                disableAllMarker();
            }
            onCrossCheckPoint(m_allLns[result].fData);
        }
    }

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {

        if (m_nRaceStatus == RaceStatus.Playing)
        {
            m_fTimeRest -= fDelta;
            if (m_fTimeRest < 0)
            {
                // Timing out is the only path to Finished in this mode, and it is reported as a
                // win.
                makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
                m_nRaceStatus = RaceStatus.Finished;
            }
        }
    }

    public override IKartObj[] CreateRacers()
    {
        return createRacers<PlayerController, NpcController>(1);
    }
}
