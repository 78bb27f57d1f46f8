/*
 * Runs a timed knockout round: the player must destroy a target number of NPC karts, set by
 * baseRule[1], before a timer seeded from baseRule[3] runs out. OnRacerInitialized resets the
 * counters, builds a grid of spawn offsets and draws the target and score digits. OnRaceBegin
 * switches the status from Waiting to Playing. While Playing, OnRacerPositionUpdate counts the
 * timer down, ends the game, and brings NPCs forward onto the grid, and OnKartContactKart counts
 * knockouts.
 */
using UnityEngine;

public class ChaseMode2EvtHandler : BaseEvtHandler2
{
    private int m_nInitWPIndex;
    private float m_fTimeRest;
    private RaceStatus m_nRaceStatus;
    private int m_nDestroyNpcCnt;

    private Vector3[] m_tmpPos;

    protected GameEndData getEndData()
    {
        GameEndData ped;
        // The first argument is the knockout target, the same value the win check compares the
        // count against.
        ped = new GameEndData(LevelEnsure.levelData.baseRule[1], m_nDestroyNpcCnt, m_fTimeRest);
        return ped;
    }

    public override IKartObj[] CreateRacers() { return createKarts2(); }
    public override float GetTime() { return m_fTimeRest; }
    public override IKartObj[] GetRankedRacers() { return null; }
    public override int GetPlayerLapCnt() { return 0; }

    public override void OnRaceBegin(IKartObj[] racers) { m_nRaceStatus = RaceStatus.Playing; }

    public override void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj)
    {
        m_nDestroyNpcCnt = 0;
        buildRaceMarker(startBranch, nInitIndex, null);
        m_fTimeRest = LevelEnsure.levelData.baseRule[3];
        // Stays Waiting until OnRaceBegin, so the timer and knockout counting stay idle during
        // setup.
        m_nRaceStatus = RaceStatus.Waiting;
        m_nInitWPIndex = nInitIndex;
        // At least three slots, so the front row of three offsets can always be written even with
        // fewer racers.
        m_tmpPos = new Vector3[racers.Length > 2 ? racers.Length : 3];
        m_tmpPos[0] = new Vector3(-2, 0,   0);
        m_tmpPos[1] = new Vector3(0,  0,   0);
        m_tmpPos[2] = new Vector3(2,  0,   0);
        int base_layer = 1;
        int finished = 0;
        while (finished == 0)
        {
            // Each layer is one more row two units further back; for 7 racers, indices 3 to 5 get
            // z = -2 and index 6 gets z = -4.
            Vector3 offset = Vector3.back * (base_layer * 2);
            for (int i = 0; i < 3; ++i)
            {
                int cur = base_layer * 3 + i;
                // Stops at the first index past the array end, which may be partway through a row.
                if (cur >= m_tmpPos.Length)
                {
                    finished = 1;
                    break;
                }
                m_tmpPos[cur] = m_tmpPos[i] + offset;
            }
            ++base_layer;
        }
        for (int i = 0; i < m_tmpPos.Length; ++i)
        {
            // All slots share one height, set after the rows are built so it overrides the rows'
            // zero y.
            m_tmpPos[i].y = 0.5f;
        }

        // The two-digit target is split into tens and ones sprites, e.g. 12 gives digits 1 and 2.
        GameInUI.instance.totalKoNum[0].spriteName = "car_youxinei_zi_" +
            (LevelEnsure.levelData.baseRule[1] / 10).ToString();
        GameInUI.instance.totalKoNum[1].spriteName = "car_youxinei_zi_" +
            (LevelEnsure.levelData.baseRule[1] % 10).ToString();
        GameInUI.instance.getedKoNum[0].spriteName = "car_youxinei_zi_" +
            (m_nDestroyNpcCnt).ToString();
        GameInUI.instance.getedKoNum[1].spriteName = "car_youxinei_zi_" +
            (m_nDestroyNpcCnt).ToString();
    }

    public override void OnPlayerPassingWayPoint(IKartObj player)
    {
        // The start marker is removed once the player reaches the fifth waypoint past the starting
        // one.
        if (player.nCurrentWPIndexInBranch == m_nInitWPIndex + 5)
        {
            removeMarker();
        }
    }

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
        {
            return;
        }

        m_fTimeRest -= fDelta;

        // The win check runs before the timeout check, so reaching the target on the frame time
        // expires still counts as a win.
        if (m_nDestroyNpcCnt >= LevelEnsure.levelData.baseRule[1])
        {
            m_nRaceStatus = RaceStatus.Finished;
            makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
            return;
        }
        if (m_fTimeRest < 0)
        {
            // Clamped so the end data never reports negative time.
            m_fTimeRest = 0;
            m_nRaceStatus = RaceStatus.Finished;
            makeGameOver(false, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
            return;
        }

        RoadInfo.g_currentRoad.NpcBringFront(m_tmpPos, 15, 50);
    }

    public override void OnKartContactKart(IKartObj pA, IKartObj pB, ref Vector3 ptPlayerLocal, System.IntPtr ptr)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
        {
            return;
        }
        // Kart index 0 is treated as the player; only its collisions count, and only while it is
        // on nitro.
        if (pA.m_nKartIndex == 0)
        {
            KartController pKart = pA as KartController;
            if (pKart.IsOnNitro())
            {
                m_nDestroyNpcCnt++;
                // Same tens and ones split as the target display, e.g. a count of 7 shows 0 and 7.
                GameInUI.instance.getedKoNum[0].spriteName = "car_youxinei_zi_" + 
                    (m_nDestroyNpcCnt / 10).ToString();
                GameInUI.instance.getedKoNum[1].spriteName = "car_youxinei_zi_" +
                    (m_nDestroyNpcCnt % 10).ToString(); 
            }
        }
        else if (pB.m_nKartIndex == 0)
        {
            KartController pKart = pB as KartController;

            if (pKart.IsOnNitro())
            {
                m_nDestroyNpcCnt++;
                GameInUI.instance.getedKoNum[0].spriteName = "car_youxinei_zi_" +
                    (m_nDestroyNpcCnt / 10).ToString();
                GameInUI.instance.getedKoNum[1].spriteName = "car_youxinei_zi_" +
                    (m_nDestroyNpcCnt % 10).ToString();
            }
        }
    }

    public override void OnPlayerContactRail(IKartObj player, ref Vector3 ptPlayerLocal, System.IntPtr ptr)
    {
    }
}
