/*
 * Adds timed elimination to the ranked mode, removing one racer per interval. Once m_fTimeElapsed
 * passes a first-elimination time, a per-interval timer runs, and each time it overflows the racer
 * sorted to index 0 is knocked out. If that racer is the player, the game ends: a win only when it
 * is the last racer left. Otherwise the NPC is dropped from m_rankedRacers and a notice shows the
 * place it finished in. A countdown widget appears only for the final five seconds of each
 * interval.
 */
using UnityEngine;

public class EliminationModeEvtHandler : RankedMode2EvtHandler
{
    private float m_fEliminationMinTime;
    private float m_fEliminationMxDelta;
    private float m_fEliminationCurDelta;

    private GameObject obj;

    public override void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj)
    {
        // The base call runs first, so the ranking state it sets up exists before the elimination
        // timers are set.
        base.OnRacerInitialized(racers, startBranch, nInitIndex, obj);
        m_fEliminationCurDelta = 0.0f;
        m_fEliminationMinTime = LevelEnsure.EliminateFirstNPCTime();
        m_fEliminationMxDelta = LevelEnsure.EliminateOtherNPCTime();
    }

    protected void onUpdateCountdown(float fRestTm)
    {
        // The widget is hidden outside the last five seconds and once fewer than two racers
        // remain, since no rival is left to eliminate.
        if (fRestTm < 0 || fRestTm > 5.0f || m_rankedRacers.Length < 2)
        {
            GameInUI.instance.eliminateObj.SetActive(false);
            return;
        }

        GameInUI.instance.eliminateObj.SetActive(true);
		GameInUI.instance.eliminateObj.GetComponent<EliminateTime>().UpdateEliminateTime(fRestTm);

    }

    protected void onEliminateNPC(IKartObj pNPC, int nRankIndex)
    {
        /* Logic events */
        if (obj == null)
        {
            // The notice prefab is loaded once and cached in the field for later eliminations.
            obj = Resources.Load("GameInProp/EliminateNotice") as GameObject;
        }
        
        GameObject eliminateObj = GameObject.Instantiate(obj) as GameObject;
        eliminateObj.transform.parent = GameObject.Find("Container").transform;
        eliminateObj.transform.localScale = Vector3.one;
        eliminateObj.transform.localPosition = Vector3.zero;
        // nRankIndex is the racer count before removal, so with 6 racers left the eliminated NPC
        // gets place 6.
        eliminateObj.GetComponent<DestroySelf>().EliminatePlace(nRankIndex);
    }

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        /* update logic */
        System.Array.Sort(m_rankedRacers, m_pRankSorter);
        if (m_nRaceStatus == RaceStatus.Playing)
        {
            m_fTimeElapsed += fDelta;
            // With a first time of 30 and an interval of 10, eliminations happen at about 40, 50
            // and 60 seconds.
            if (m_fTimeElapsed > m_fEliminationMinTime)
            {
                m_fEliminationCurDelta += fDelta;
                // Called before the overflow check, so on the eliminating frame the rest is
                // negative and the widget hides.
                onUpdateCountdown(m_fEliminationMxDelta - m_fEliminationCurDelta);
                if (m_fEliminationCurDelta > m_fEliminationMxDelta)
                {
                    m_fEliminationCurDelta = 0;

                    IKartObj pKart = m_rankedRacers[0];
                    KartController kc = pKart as KartController;
                    kc.PlayEffect_Eliminated();
                    if (pKart.m_nKartIndex == 0)
                    {
                        m_nRaceStatus = RaceStatus.Finished;
                        // The player is only eliminated as the winner when it is the sole
                        // remaining racer.
                        if (m_rankedRacers.Length == 1)
                        {
                            makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
                        }
                        else
                        {
                            makeGameOver(false, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
                            GameObject loseObj = Resources.Load("GameInProp/EliminateGameOver") as GameObject;
                            GameObject loseObjInGame = GameObject.Instantiate(loseObj) as GameObject;
                            loseObjInGame.transform.parent = GameObject.Find("Container").transform;
                            loseObjInGame.transform.localScale = Vector3.one;
                            loseObjInGame.transform.localPosition = Vector3.zero;
                        }
                    }
                    else
                    {
                        
                        onEliminateNPC(m_rankedRacers[0], m_rankedRacers.Length);
                        // Rebuilds the array without index 0, shrinking the field by one.
                        IKartObj[] ary = new IKartObj[m_rankedRacers.Length - 1];
                        System.Array.Copy(m_rankedRacers, 1, ary, 0, m_rankedRacers.Length - 1);
                        m_rankedRacers = ary;
                        if (m_rankedRacers.Length == 1)
                        {
                            // With one racer left, the interval shortens to three seconds before
                            // that racer is taken out.
                            m_fEliminationMxDelta = 3.0f;
                        }
                    }
                }
            }
        }
    }
}
