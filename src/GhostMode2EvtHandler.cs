/*
 * Runs a timed knockout mode: the player scores a knockout each time their kart touches another
 * while on nitro, until the clock set from baseRule[3] runs out. OnRacerInitialized prepares the
 * clock, a grid of offsets and the knockout display; each frame while Playing,
 * OnRacerPositionUpdate drains the clock and passes the grid to NpcBringFront. Cmd_BonusTime
 * commands add time with a popup, and the end data reports baseRule[1] beside the knockout count
 * and the time left.
 */
using UnityEngine;
using System;


public class GhostMode2EvtHandler : BaseEvtHandler2
{
    private int m_nInitWPIndex;
    private float m_fTimeRest;
    private RaceStatus m_nRaceStatus;
    private int m_nDestroyNpcCnt;
    /// <summary>
    /// Offsets laid out in rows of three, passed to NpcBringFront on every playing frame.
    /// </summary>
    private Vector3[] m_tmpPos;

    public GhostMode2EvtHandler()
    {
    }

    protected GameEndData getEndData()
    {
        GameEndData data = new GameEndData(LevelEnsure.levelData.baseRule[1], m_nDestroyNpcCnt, m_fTimeRest);
        return data;
    }

    public override IKartObj[] CreateRacers()
    {
        return createRacers<GhostPlayerController2, NpcController4>(5);
    }

    public override float GetTime()
    {
        return m_fTimeRest;
    }

    public override IKartObj[] GetRankedRacers()
    {
        return null;
    }

    public override int GetPlayerLapCnt()
    {
        return 0;
    }

    public override void OnRaceBegin(IKartObj[] racers)
    {
        m_nRaceStatus = RaceStatus.Playing;
    }

    public override void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj)
    {
        m_nDestroyNpcCnt = 0;
        buildRaceMarker(startBranch, nInitIndex);

        m_fTimeRest = LevelEnsure.levelData.baseRule[3];

        m_nRaceStatus = RaceStatus.Waiting;
        m_nInitWPIndex = nInitIndex;

        // Grid with at least three slots: row 0 is x = -2, 0, 2 and each later row repeats it 2
        // units further back. For 7 racers, slots 3-5 sit at z = -2 and slot 6 at (-2, 0, -4),
        // then the loop stops at index 7.
        m_tmpPos = new Vector3[racers.Length > 2 ? racers.Length : 3];
        m_tmpPos[0] = new Vector3(-2, 0, 0);
        m_tmpPos[1] = new Vector3(0, 0, 0);
        m_tmpPos[2] = new Vector3(2, 0, 0);

        int i = 1;
        Vector3 unit_start;
        int j = 0;
        while (j == 0)
        {
            unit_start = Vector3.back * (i * 2);
            for (int c = 0; c < 3; c++)
            {
                int index = i * 3 + c;
                if (index >= m_tmpPos.Length)
                {
                    j = 1;
                    break;
                }
                int index_ = (i - 1) * 3 + c;
                m_tmpPos[index] = m_tmpPos[c] + unit_start;
            }
            i++;
        }


        // Height is set after the loop so every slot, row 0 included, ends at y = 0.25.
        for (int i2 = 0; i2 < m_tmpPos.Length; i2++)
        {
            m_tmpPos[i2].y = 0.25f;
        }

        GameInUI.instance.totalKoNum[0].spriteName = "car_youxinei_zi_" + (LevelEnsure.levelData.baseRule[1] / 10).ToString();
        GameInUI.instance.totalKoNum[1].spriteName = "car_youxinei_zi_" + (LevelEnsure.levelData.baseRule[1] % 10).ToString();
        // The count is 0 here, so both digits start at zero.
        GameInUI.instance.getedKoNum[0].spriteName = "car_youxinei_zi_" + m_nDestroyNpcCnt.ToString();
        GameInUI.instance.getedKoNum[1].spriteName = "car_youxinei_zi_" + m_nDestroyNpcCnt.ToString();
    }

    public override void OnPlayerPassingWayPoint(IKartObj player)
    {
        // The start marker is removed once the passing kart is five waypoints past the start index
        // in its branch.
        if (player.nCurrentWPIndexInBranch == m_nInitWPIndex + 5)
        {
            removeMarker();
        }
    }

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;

        m_fTimeRest -= fDelta;

        // Time is clamped to 0 for display and the end is reported as success.
        if (m_fTimeRest < 0.001f)
        {
            m_fTimeRest = 0;
            m_nRaceStatus = RaceStatus.Finished;
            makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
        }
        else
        {
            RoadInfo.g_currentRoad.NpcBringFront(m_tmpPos, 5, 11);
        }
    }

    public override void OnKartContactKart(IKartObj pA, IKartObj pB, ref Vector3 ptPlayerLocal, IntPtr ptr)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;

        // Only contacts involving kart index 0 count; each contact event while on nitro adds one,
        // so repeated contacts with the same kart add more than one.
        if (pA.m_nKartIndex == 0)
        {
            KartController k = pA as KartController;
            if (k.IsOnNitro())
            {
                m_nDestroyNpcCnt++;
                GameInUI.instance.getedKoNum[0].spriteName = "car_youxinei_zi_" + (m_nDestroyNpcCnt / 10).ToString();
                GameInUI.instance.getedKoNum[1].spriteName = "car_youxinei_zi_" + (m_nDestroyNpcCnt % 10).ToString();
            }
        }
        else if (pB.m_nKartIndex == 0)
        {
            KartController k = pB as KartController;
            if (k.IsOnNitro())
            {
                m_nDestroyNpcCnt++;
                GameInUI.instance.getedKoNum[0].spriteName = "car_youxinei_zi_" + (m_nDestroyNpcCnt / 10).ToString();
                GameInUI.instance.getedKoNum[1].spriteName = "car_youxinei_zi_" + (m_nDestroyNpcCnt % 10).ToString();
            }
        }
        else
        {

        }
    }

    public override void OnPlayerContactRail(IKartObj player, ref Vector3 ptPlayerLocal, IntPtr ptr)
    {

    }

    protected void playEff_BonusTime(float fBonusTime)
    {
        GameObject res;
        GameObject o = null;
        if (o == null)
        {
            // The prefab is loaded on every call, since o starts as null.
            o = Resources.Load("GameInProp/AddTimeObj") as GameObject;
        }

        res = GameObject.Instantiate(o) as GameObject;
        res.transform.parent = GameObject.Find("GameInUI Root/Container").transform;
        res.transform.localScale = Vector3.one;
    }

    public override int RunCommand(objCmd nCmd, ref cmdData dt)
    {
        switch (nCmd)
        {
            case objCmd.Cmd_BonusTime:
                {
                    m_fTimeRest += dt.f1;
                    playEff_BonusTime(dt.f1);
                }
                break;

            default:
                break;
        }
        // Returns 1 for every command, handled or not.
        return 1;
    }
}
