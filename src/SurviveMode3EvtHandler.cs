/*
 * Keeps SurviveMode2EvtHandler's survival rules but also reports a win once every NPC has been
 * eliminated.
 */
using UnityEngine;
using System;

public class SurviveMode3EvtHandler : SurviveMode2EvtHandler
{

    public override void OnRacerPositionUpdate(float fDelta, IKartObj[] racers)
    {
        if (m_nRaceStatus != RaceStatus.Playing)
            return;

        Array.Sort(m_rankedRacers, m_pRankSorter);
        m_fTimeElapsed += fDelta;

        int livingCnt = 0;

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

            if (m_extDt[i].JustEliminated())
            {
                KartController kc = racers[i] as KartController;
                kc.PlayEffect_Eliminated();
            }
            else if (m_extDt[i].GetKartHp2() < 0.0001f)
            {
                livingCnt++;
            }
        }


        // Fires when all but the player are counted; the status is then set to Finished.
        if (livingCnt == (m_extDt.Length - 1))
        {
            makeGameOver(true, getEndData(), RoadInfo.g_currentRoad.GetPlayerAchievement());
            m_nRaceStatus = RaceStatus.Finished;
        }
    }
}
