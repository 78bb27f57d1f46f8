/*
 * Sets up an NPC kart whose acceleration is scaled by level competitiveness and a per-kart
 * correction, and whose top speed uses the npcSpeedCorrect table.
 */
using UnityEngine;

public class NpcController4 : NpcController
{
    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        callBaseColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        m_pSteerArg = new SteerArg[1];
        m_pSteerArg[0].SetArgAI(transform, this);
        m_pSteerCtrl = new AISteerCtrl();

        // At competitiveForce 1200 the first factor is (300 - 300) / 200 + 3 = 3; the correction
        // tables here are indexed from kart index 1.
        float accelerateCorrect = ((LevelEnsure.levelData.competitiveForce * 0.25f - 300) / 200 + 3) * LevelEnsure.levelData.npcAcceCorrect[m_nKartIndex-1];
        float[] fAcce = { 0.92f, 0.84f, 0.76f, 0.68f, 0.6f };
        for (int i = 0; i < fAcce.Length; i++) {
             fAcce[i] *= accelerateCorrect;
        }
        m_pfAcceleration = fAcce;

        for (int i = 0; i < m_pfAcceleration.Length; i++)
        {
            // This runs after the correction, so at factor 3 the first entry becomes 0.92 * 3 *
            // 0.045 = 0.1242.
            m_pfAcceleration[i] *= 0.045f;
        }

        float fMaxSpeed = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400) / 2000, 0.1f) * 3.5f - 1.85f;
        m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * g_fBaseSpeed;
        fMaxSpeed *= g_fBaseSpeed;
        m_fMaxSpeed = fMaxSpeed * LevelEnsure.levelData.npcSpeedCorrect[m_nKartIndex - 1];
        
        m_nRunnerFnType = 0;

        setDefaultEffect();
    }
}
