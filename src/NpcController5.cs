/*
 * Sets up an NPC kart with the fixed acceleration table scaled by 0.045 and a top speed from level
 * competitiveness times a PositiveNpcSpeedCorrect entry.
 */
using UnityEngine;

public class NpcController5 : NpcController
{
    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
         callBaseColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        m_pSteerArg = new SteerArg[1];
        m_pSteerArg[0].SetArgAI(transform, this);
        m_pSteerCtrl = new AISteerCtrl();

        float[] fAcce = { 0.92f, 0.84f, 0.76f, 0.68f, 0.6f };
        m_pfAcceleration = fAcce;

        for (int i = 0; i < m_pfAcceleration.Length; i++)
        {
            // No competitiveness factor is applied here, so the entries run from 0.0414 down to
            // 0.027.
            m_pfAcceleration[i] *= 0.045f;
        }

        float fMaxSpeed = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400) / 2000, 0.1f) * 3.5f - 1.85f;
        m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * g_fBaseSpeed;
        fMaxSpeed *= g_fBaseSpeed;
        // PositiveNpcSpeedCorrect is indexed from kart index 128, so kart 128 reads entry 0.
        m_fMaxSpeed = fMaxSpeed * LevelEnsure.levelData.PositiveNpcSpeedCorrect[m_nKartIndex - 128];

        m_nRunnerFnType = 0;

        setDefaultEffect();
    }
}
