using UnityEngine;
using System;

/// <summary>
/// Ranked race: racers are ranked by the waypoints they have passed, and the race ends when the
/// player has passed the level's check lines (LevelEnsure.getCheckPoints, which repeats the track's
/// lines for every lap) and comes back over the start line. The result screen checks the rank.
/// Elimination races build on it; their levels may have no check lines, and so no finish line.
/// </summary>
public class RankedMode2EvtHandler : BaseEvtHandler2
{
    protected float                                       m_fTimeElapsed;

    protected checkLnData[]                               m_allLns;
    protected int                                         m_nCurrentLnIndex;

    protected RaceStatus                                  m_nRaceStatus;

    protected IKartObj[]                                  m_rankedRacers;
    protected KartRankSorter                              m_pRankSorter;

    protected int chkPlayerPassCheckLn(IKartObj player, checkLnData[] allLn, int nFrom)
    {
        for (; nFrom < allLn.Length; nFrom++)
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
        return new GameEndData(rankIndex, rankCnt);
    }

    public override IKartObj[] GetRankedRacers()
    {
        return m_rankedRacers;
    }

    public override float GetTime()
    {
        return m_fTimeElapsed;
    }

    public override void OnRaceBegin(IKartObj[] racers)
    {
        m_nRaceStatus = RaceStatus.Playing;
    }

    public override void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj)
    {
        // A copy, so sorting it leaves the racer order of RoadInfo alone.
        m_rankedRacers = new IKartObj[racers.Length];
        racers.CopyTo(m_rankedRacers, 0);
        m_pRankSorter = new KartRankSorter();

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

        // A level without check lines (baseRule[0] of -1) has no finish line.
        if (m_allLns.Length == 0)
            return;

        // The start line is appended again: passing it at the end of the last lap is the finish.
        checkLnData[] arrayExtend = new checkLnData[m_allLns.Length + 1];
        Array.Copy(m_allLns, arrayExtend, m_allLns.Length);
        arrayExtend[m_allLns.Length] = m_allLns[0];
        m_allLns = arrayExtend;
    }

    public override void OnPlayerPassingWayPoint(IKartObj player)
    {
        if (m_nRaceStatus == RaceStatus.Finished)
            return;

        int result = chkPlayerPassCheckLn(player, m_allLns, m_nCurrentLnIndex);

        // The start line itself (index 0) does not count.
        if (result > 0)
        {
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

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;

        // Ascending by progress: the last place comes first, the leader last.
        Array.Sort(m_rankedRacers, m_pRankSorter);
        m_fTimeElapsed += fDelta;
    }
}
