/*
 * A ghost player variant that turns ghost contacts into score, handles a super-nitro command and
 * flashes a warning near the end of a sprint. ColliderInitialize resets nitro and reads four point
 * values from the level data, storing the two collision penalties negated. onGhostContactKart
 * sends mode 0 (contact) to the penalties and mode 1 (passing through) to the bonuses via
 * bonusPoint. While nitro is below 3 during a sprint, the car body and the ghost effect swap
 * visibility every 0.1 seconds, with a countdown sound.
 */
using UnityEngine;

public class GhostPlayerController2 : GhostPlayerController
{

    protected float m_fPointCrsAI1_Ghost, m_fPointCrsAI2_Ghost;
    protected float m_fPointContactAI1_Nor, m_fPointContactAI2_Nor;
    protected float m_fLastFlash;

    protected void boostSuperSpeed3()
    {
        // Each Cmd_SuperNitro replaces m_pSprint2 with a new NitroData instead of adding to the
        // current one.
        m_pSprint2 = new NitroData();
        m_pSprint2.InitAsSuperBoost(5, 0);
    }
    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        base.ColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);
        m_nitroData.InitAsNormal(0, 0, 1, 0);
        m_fPointCrsAI1_Ghost = LevelEnsure.levelData.passNpcAddPoint;
        m_fPointCrsAI2_Ghost = LevelEnsure.levelData.passBackNpcAddPoint;
        // The penalties are stored negative, so passing them to bonusPoint takes points away.
        m_fPointContactAI1_Nor = -LevelEnsure.levelData.colliderNpcSubtractPoint;
        m_fPointContactAI2_Nor = -LevelEnsure.levelData.colliderBackNpcSubtractPoint;
    }
    public override int RunCommand(objCmd cmd, ref cmdData dt)
    {
        int nRtn = 0;
        switch (cmd)
        {
            case objCmd.Cmd_SuperNitro:
                boostSuperSpeed3();

                // Returns 1 for a handled command; every other command gets the base class result.
                nRtn = 1;
                break;
            default:
                nRtn = base.RunCommand(cmd, ref dt);
                break;
        }
        
        return nRtn;
        
    }
    protected void flashCarBody()
    {
        // m_fLastFlash counts down with the frame time. Once it drops below 0.01 it is reset to
        // 0.1 and a toggle happens. At 60 frames per second, 0.1 minus six steps of about 0.0167
        // goes below 0.01, so a toggle happens on every seventh call.
        if (m_fLastFlash < 0.01f)
        {
            m_fLastFlash = 0.1f;
        }
        else
        {
            m_fLastFlash -= Time.deltaTime;
            return;
        }

        if (normalCar.activeSelf)
        {
            normalCar.SetActive(false);
        }
        else
        {
            normalCar.SetActive(true);
        }
        if (ghostEffect.activeSelf)
        {
            ghostEffect.SetActive(false);
        }
        else
        {
            // The sound plays only when the ghost effect switches on, so once per two toggles.
            ghostEffect.SetActive(true);
            AudioSource.PlayClipAtPoint(SoundManager.ghostCountDownClip, transform.position, SoundManager.vol);
        }
    }
    protected override void onSprint(ref NitroData pNitro, float fDelta)
    {
        base.onSprint(ref pNitro, fDelta);
        // With a null pNitro or nitro of 3 or more, the ghost look is forced on steadily, which
        // also ends any flashing.
        if (pNitro != null && pNitro.m_fCurrentNitro < 3)
            flashCarBody();
        else
        {
            ghostEffect.SetActive(true);
            normalCar.SetActive(false);
        }
    }
    protected override void onGhostContactKart(int nMod, int nType)
    {
        switch (nMod)
        {
            case 0://npc
                switch (nType)
                {
                    case 1:
                        bonusPoint(m_fPointContactAI1_Nor);
                        break;
                    case 2:
                        bonusPoint(m_fPointContactAI2_Nor);
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }
                break;
            case 1://overpass
                switch (nType)
                {
                    case 1:                        
                        bonusPoint(m_fPointCrsAI1_Ghost);
                        break;
                    case 2:
                        bonusPoint(m_fPointCrsAI2_Ghost);
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

    }
}
