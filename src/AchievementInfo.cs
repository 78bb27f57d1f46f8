/*
 * Tracks one player's statistics for a race (mileage, sprint time, drift distance, flight time,
 * coins, diamonds, bonus points and destroyed karts) and redraws the matching digit sprites on the
 * GameInUI singleton. Drift and sprint follow a begin, accumulate, end pattern: begin resets a
 * per-episode counter and shows its widget, each accumulate call grows the counter and redraws it,
 * and end adds it to the running total and hides the widget. Every displayed counter is split into
 * decimal digits, and each digit selects a sprite name that starts with "car_youxineizi_shu".
 * Initialize must run first, because it stores the kart whose putEffect schedules delayed
 * callbacks and it loads the add-point prefab. m_nUserGuidStg counts through a chain of those
 * callbacks that steps the new-player guide prompts.
 */
using UnityEngine;
using System;

/// <summary>
/// The game code calls the public methods as race events happen, and the protected updateUI_
/// methods write straight into GameInUI.instance. No method checks GameInUI.instance for null,
/// except Initialize.
/// </summary>
public class AchievementInfo
{
    /// <summary>
    /// Indexed by a single decimal digit 0 to 9. increaseDiamond and increaseBonus take names from
    /// this table, while the other display methods build the same names by joining the prefix and
    /// the digit.
    /// </summary>
    public static readonly string[] g_strIndex2Name = { "car_youxineizi_shu0", "car_youxineizi_shu1", "car_youxineizi_shu2",
                             "car_youxineizi_shu3", "car_youxineizi_shu4", "car_youxineizi_shu5",
                             "car_youxineizi_shu6", "car_youxineizi_shu7", "car_youxineizi_shu8",
                             "car_youxineizi_shu9" };
    /// <summary>
    /// The three Tmp fields hold only the current sprint, drift or flight. The Total fields collect
    /// them when an episode ends.
    /// </summary>
    protected float m_fSprintTimeTmp;
    protected float m_fDriftDstTmp;
    protected float m_fFlyTimeTmp;
    /// <summary>
    /// Coins are split by the size of each pickup in increaseCoin. The coin display shows the sum
    /// of the two.
    /// </summary>
    public float m_fCoinCntX1;
    public float m_fCoinCntX2;
    public float m_fDiamondCnt;
    public float m_fMileage;
    public float m_fSprintTimeTotal;
    public float m_fDriftDstTotal;
    public float m_fFlyTimeTotal;
    public float m_nNpcDestroyedCnt;
    public float m_fJumpNum;
    public float m_fExtBonus;
    /// <summary>
    /// Reused for scratch work: increaseDiamond replaces it with three digits and increaseBonus
    /// with six, so its length depends on whichever method ran last.
    /// </summary>
    private int[] m_nBonusPoint = new int[6];//only temp use  
    protected KartController m_pPlayer;

    /// <summary>
    /// Guide stage. It goes 0 to 1 when a kart is destroyed, 1 to 2 in onKartDestroyDelyCb, 2 to 3
    /// and then 3 to 4 in onKartDestroyDelyCb2. Each callback acts only when it finds the stage it
    /// expects.
    /// </summary>
    protected int m_nUserGuidStg;
    protected GameObject koEffect;
    private GameObject addPointObjPrefab;
    /// <summary>
    /// Ensures beginSprint schedules its guide callback at most once between calls to Initialize.
    /// </summary>
    protected bool m_bGuidSprintDelyCalled;
    #region ACCUMULATE_DRIFT
    /// <summary>
    /// Clears only the per-drift distance. Earlier drifts stay in m_fDriftDstTotal.
    /// </summary>
    public void beginDrift()
    {
        m_fDriftDstTmp = 0.0f;
        updateUI_beginDrift();
    }
    /// <summary>
    /// The distance is added to the total before the temporary value is cleared. Swapping these two
    /// steps would lose the drift.
    /// </summary>
    public void endDrift()
    {
        m_fDriftDstTotal += m_fDriftDstTmp;
        m_fDriftDstTmp = 0.0f;
        updateUI_endDrift();
    }
    /// <summary>
    /// fDelta is passed through, but the distance step itself is computed in
    /// updateUI_accumulateDrift.
    /// </summary>
    public void accumulateDrift(ref Vector3 velocity, float fDelta)
    {
        updateUI_accumulateDrift(ref velocity, fDelta);
    }
    #endregion
    #region ACCUMULATE_SPRINT
    /// <summary>
    /// GameOverGuide runs only when fElpise is above 29.0, against the 30.0 that beginSprint passes
    /// to putEffect.
    /// </summary>
    protected void onSprintDelyCb(object pData, Int32 nKey, float fElpise)
    {
        if (fElpise > 29.0f)
        {
            NewPlayerGuideFunc.GameOverGuide();
        }
    }
    /// <summary>
    /// Resets the per-sprint time so that the on-screen counter starts again from 0.
    /// </summary>
    public void beginSprint()
    {
        m_fSprintTimeTmp = 0.0f;
        udpateUI_beginSprint();

        // Needs m_pPlayer, which is null until Initialize has set it, because that kart owns the
        // delayed callback.
        if (NewPlayerGuideFunc.isNewPlayerGuide && m_pPlayer != null && !m_bGuidSprintDelyCalled)
        {
            m_bGuidSprintDelyCalled = true;
            KartEffects.pfnDelyCallback pfnCb = this.onSprintDelyCb;
            m_pPlayer.putEffect((Int32)EKartEffectType.eKET_NewPlayerGuide/*无实际用途*/, pfnCb, 30.0f);
        }
    }
    /// <summary>
    /// Same order as endDrift: the time is added to the total first, then the per-sprint value is
    /// cleared.
    /// </summary>
    public void endSprint()
    {
        m_fSprintTimeTotal += m_fSprintTimeTmp;
        m_fSprintTimeTmp = 0.0f;
        updateUI_endSprint();
    }
    public void accumulateSprint(ref Vector3 velocity, float fDelta)
    {
        
        updateUI_accumulateSprint(ref velocity, fDelta);
    }
    #endregion
    /// <summary>
    /// The speed is multiplied by the frame delta, so mileage is in distance units. For example, a
    /// speed of 20 over 0.05 s adds 1.0.
    /// </summary>
    public void onRunning(ref Vector3 velocity, float fDelta)
    {
        m_fMileage += (velocity.magnitude * fDelta);
    }
    public void OnFlying(float fFlyTm, ref Vector3 velocity, float fDelta)
    {
    }
    /// <summary>
    /// Stores the last flight's duration, adds it to the total and reports one jump to the
    /// seven-day mission data. m_fJumpNum is counted separately, in increaseFlyCnt.
    /// </summary>
    public void onLanding( float fFlyTm)
    {
        m_fFlyTimeTmp = fFlyTm;
        m_fFlyTimeTotal += fFlyTm;

        SevenDayMissionData.updateMessionProgress((int)eSevenDayMission.eSdm_JumpType, 1); 
    }

    /// <summary>
    /// Splits the running diamond total into hundreds, tens and ones. Slot i of diamonSprite shows
    /// digit i, which means the widget needs no more slots than those three digits. Values of 1000
    /// or more give a hundreds digit above 9.
    /// </summary>
    public void increaseDiamond( float fDiamondCnt )
    {
        m_fDiamondCnt += fDiamondCnt;
        int temp1 = (int)m_fDiamondCnt/100;//hundred
        int temp2 = ((int)m_fDiamondCnt - (temp1*100) )/10;//ten
        int temp3 = ((int)m_fDiamondCnt - (temp1 * 100)-(temp2*10 ) );//one
        this.m_nBonusPoint = new int[] { temp1, temp2, temp3};
        UISprite[] tab = GameInUI.instance.diamonSprite;
        for (int i = 0, length = tab.Length; i < length; i++)
        {
            tab[i].gameObject.SetActive(false);
        }
        // Each leading zero sets the last slot to "0". For 42 the digits are [0,4,2]: the loop
        // stops at index 1, and the next loop then overwrites slots 1 and 2 with "4" and "2". For
        // 0, only the last slot stays visible, showing a single "0".
        int tmpIndex = 0;
        for (; tmpIndex < this.m_nBonusPoint.Length; tmpIndex++)
        {
            if (this.m_nBonusPoint[tmpIndex] > 0)
            {
                break;
            }
            tab[tab.Length-1].gameObject.SetActive(true);
            tab[tab.Length-1].spriteName = g_strIndex2Name[0];
        }
        // tmpIndex carries on from the first non-zero digit, so the leading-zero slots stay
        // hidden.
        for (; tmpIndex < tab.Length; tmpIndex++)
        {
            tab[tmpIndex].gameObject.SetActive(true);
            tab[tmpIndex].spriteName = g_strIndex2Name[
                this.m_nBonusPoint[tmpIndex] 
            ];
        }
    }
    /// <summary>
    /// A pickup worth more than 1.9 (for example 2) goes to m_fCoinCntX2. Smaller ones, such as 1,
    /// go to m_fCoinCntX1.
    /// </summary>
    public void increaseCoin( float fCoinCnt ) 
    {
        if (fCoinCnt > 1.9f)
            m_fCoinCntX2 += fCoinCnt;
        else
            m_fCoinCntX1 += fCoinCnt;
        updateUI_increaseCoin(fCoinCnt);
    }
    /// <summary>
    /// Counts jumps separately from onLanding, which records only flight time.
    /// </summary>
    public void increaseFlyCnt()
    {
        m_fJumpNum++;
    }
    
    public void increaseBonus( float fBouns )
    {
        // Rate limit: the display is refreshed at most once every 0.2 seconds of game time. Calls
        // that arrive sooner are still added to m_fExtBonus, without a refresh.
        float _curTime = Time.time;
        bool bRefresh = this.m_fLastIncBonusTm < _curTime;
        if (bRefresh)
        {
            this.m_fLastIncBonusTm = _curTime + 0.2f;
        }
        m_fExtBonus += fBouns;
        // A negative total is set to 0 and the method returns without redrawing, even though the
        // timestamp above has already been moved forward.
        if (m_fExtBonus < 0.0f)
        {
            m_fExtBonus = 0.0f;
            return;
        }
        if (!bRefresh)
        {
            //避免间隔过小导致UI视觉问题
            return;
        }
        // Six digits, from hundred-thousands (a) down to ones (f). For 305 this gives
        // [0,0,0,3,0,5].
        int a = (int)m_fExtBonus / 100000;
        int b = (int)(m_fExtBonus - (a * 100000)) / 10000;
        int c = (int)(m_fExtBonus - (a * 100000) - (b * 10000)) / 1000;
        int d = (int)(m_fExtBonus - (a * 100000) - (b * 10000) - (c * 1000)) / 100;
        int e = (int)(m_fExtBonus - (a * 100000) - (b * 10000) - (c * 1000) - (d * 100)) / 10;
        int f = (int)(m_fExtBonus) - (a * 100000) - (b * 10000) - (c * 1000) - (d * 100) - (e * 10);
        this.m_nBonusPoint = new int[] { a, b, c,d,e,f };
        UISprite[] tab = GameInUI.instance.integralSprite;
        for (int i = 0, length = tab.Length; i < length; i++)
        {
            tab[i].gameObject.SetActive(false);
        }
        // Counts the leading zeros and shows "0" in slot 0 meanwhile. For 305, tmpIndex ends at 3.
        // If all six digits are 0, slot 0 keeps its "0".
        int tmpIndex = 0;
        for (; tmpIndex < this.m_nBonusPoint.Length; tmpIndex++)
        {
            if (this.m_nBonusPoint[tmpIndex] > 0)
            {
                break;
            }
            tab[0].gameObject.SetActive(true);
            tab[0].spriteName = g_strIndex2Name[0];
        }
        // Unlike the diamond display, the digits are left-aligned here, shifted down by the number
        // of leading zeros. For 305, slots 0, 1 and 2 show "3", "0" and "5". The loop stops when
        // tmpIndex reaches tab.Length, so integralSprite must have no more slots than the six
        // digits.
        for (int _j = 0; _j < tab.Length && tmpIndex < tab.Length; _j++, tmpIndex++)
        {
            tab[_j].gameObject.SetActive(true);
            tab[_j].spriteName = g_strIndex2Name[
                this.m_nBonusPoint[tmpIndex]
            ];
        }
        // The floating "+points" effect appears only for gains, and only on calls that pass the
        // rate limit above. Calls that skip the refresh produce no effect.
        if (fBouns > 0)
        {
            //只做加分特效
            GameObject eff = GameObject.Instantiate(addPointObjPrefab) as GameObject;
            eff.transform.parent = GameObject.Find("GameInUI Root/Container").transform;
            eff.transform.localScale = Vector3.one;
            eff.GetComponent<DestroySelf>().SetAddIntegral((int)fBouns);
        }
    }

    /// <summary>
    /// Call once per race before any other method. It resets the guide flag and stage and stores
    /// the kart used for the delayed callbacks.
    /// </summary>
    public void Initialize(KartController pPlayer)
    {
        this.m_bGuidSprintDelyCalled = false;
        // The prefab is loaded only once and then cached across later Initialize calls on the same
        // instance.
        if (addPointObjPrefab == null)
            addPointObjPrefab = Resources.Load("GameInProp/AddPointObject") as GameObject;
        m_pPlayer = pPlayer;
        this.m_nUserGuidStg = 0;
        if (GameInUI.instance != null)
        {
            GameInUI.instance.driftDistanceObj.SetActive(false);
            GameInUI.instance.sprintTimeObj.SetActive(false);
        }
    }
    public void OnGameOver()
    {

    }

    /// <summary>
    /// Third step of the guide chain. It shows the drift prompt, moves the stage from 2 to 3, and
    /// then, for new players, schedules onDriftDelyCb 15 s later and moves to stage 4.
    /// </summary>
    protected void onKartDestroyDelyCb2(object pData, Int32 nKey, float fElpise)
    {
        NewPlayerGuideFunc.DriftGuide();
        if (this.m_nUserGuidStg == 2)
        {
            this.m_nUserGuidStg++;
        }
        if (NewPlayerGuideFunc.isNewPlayerGuide && m_pPlayer != null && this.m_nUserGuidStg == 3)
        {
            KartEffects.pfnDelyCallback pfnCb = this.onDriftDelyCb;
            m_pPlayer.putEffect((Int32)EKartEffectType.eKET_NewPlayerGuide/*无实际用途*/, pfnCb, 15.0f);
            this.m_nUserGuidStg++;
        }
    }
    /// <summary>
    /// Second step of the guide chain, 1 s after a kart is destroyed. With koGameModeGuide equal to
    /// 2, it ends the KO-mode guide and the stage stays at 1. Otherwise it shows the first prompt
    /// and, for a new player at stage 1, schedules onKartDestroyDelyCb2 15 s later.
    /// </summary>
    protected void onKartDestroyDelyCb(object pData, Int32 nKey, float fElpise)
    {
        if (PlayerPrefs.GetInt("koGameModeGuide", 1) == 2)
        {
            NewPlayerGuideFunc.koOverGameModeGuide();
        }
        else
        {
            NewPlayerGuideFunc.FirstCloseAccGuide();
            if (NewPlayerGuideFunc.isNewPlayerGuide && m_pPlayer != null && this.m_nUserGuidStg == 1)
            {
                KartEffects.pfnDelyCallback pfnCb = this.onKartDestroyDelyCb2;
                m_pPlayer.putEffect((Int32)EKartEffectType.eKET_NewPlayerGuide/*无实际用途*/, pfnCb, 15.0f);
                this.m_nUserGuidStg++;
            }
        }
    }
    protected void onDriftDelyCb(object pData, Int32 nKey, float fElpise)
    {
        NewPlayerGuideFunc.GameOverGuide();
    }
    /// <summary>
    /// Starts the guide chain at stage 0. The two checks below can't both fire on the same call,
    /// because the first one moves the stage to 1 before the second tests for 0.
    /// </summary>
    public void OnDestroyKart(KartController pKart)
    {
        // Only karts with an index below 64 count towards m_nNpcDestroyedCnt and play the KO
        // effect. The KO prefab is loaded on first use and then cached.
        if (pKart.m_nKartIndex < 64)
        {
            m_nNpcDestroyedCnt++;
            if (koEffect == null)
                koEffect = Resources.Load("GameInProp/KoEffect") as GameObject;
            GameObject eff = GameObject.Instantiate(koEffect) as GameObject;
            eff.transform.parent = GameObject.Find("GameInUI Root/Container").transform;
            eff.transform.localScale = Vector3.one;
        }
        // PlayerPrefs returns 1 when "koGameModeGuide" is not set, so this branch needs the stored
        // value to be exactly 2.
        if (PlayerPrefs.GetInt("koGameModeGuide", 1) == 2 && m_pPlayer != null && this.m_nUserGuidStg == 0)
        {
            KartEffects.pfnDelyCallback pfnCb = this.onKartDestroyDelyCb;
            m_pPlayer.putEffect((Int32)EKartEffectType.eKET_NewPlayerGuide/*无实际用途*/, pfnCb, 1.0f);
            this.m_nUserGuidStg++;
        }
        if (NewPlayerGuideFunc.isNewPlayerGuide && m_pPlayer != null && this.m_nUserGuidStg == 0)
        {
            KartEffects.pfnDelyCallback pfnCb = this.onKartDestroyDelyCb;
            m_pPlayer.putEffect((Int32)EKartEffectType.eKET_NewPlayerGuide/*无实际用途*/, pfnCb, 1.0f);
            this.m_nUserGuidStg++;
        }
    }

    #region UPDATE_UI
    /// <summary>
    /// Coin digits are right-aligned: slot 0 is the ones digit and slot 3 the thousands digit. For
    /// 57 coins, slots 0 and 1 show "7" and "5", and slots 2 and 3 are hidden. These fixed indices
    /// assume coinNumSprite has four slots.
    /// </summary>
    protected void updateUI_increaseCoin( float fCnt )
    {
        float fTotalInts = m_fCoinCntX1 + m_fCoinCntX2;
        GameInUI.instance.coinNum = (int)fTotalInts;
        int ia = (int)fTotalInts / 1000;
        int ib = (int)(((int)fTotalInts / 100) % 10);
        int ic = ((int)(((int)fTotalInts / 10) % 10));
        int id = ((int)(fTotalInts)) % 10;
        int len = GameInUI.instance.coinNumSprite.Length;
        // The highest non-zero digit picks the branch, and each lower branch hides one more slot
        // from the top.
        if (ia > 0)
        {
            for (int i = 0; i < len; i++)
            {
                GameInUI.instance.coinNumSprite[i].gameObject.SetActive(true);
            }
            GameInUI.instance.coinNumSprite[3].spriteName = "car_youxineizi_shu" + ia;
            GameInUI.instance.coinNumSprite[2].spriteName = "car_youxineizi_shu" + ib;
            GameInUI.instance.coinNumSprite[1].spriteName = "car_youxineizi_shu" + ic;
            GameInUI.instance.coinNumSprite[0].spriteName = "car_youxineizi_shu" + id;
        }
        else if (ib > 0)
        {
            for (int i = 0; i < len - 1; i++)
            {
                GameInUI.instance.coinNumSprite[i].gameObject.SetActive(true);
                GameInUI.instance.coinNumSprite[len - 1].gameObject.SetActive(false);
            }
            GameInUI.instance.coinNumSprite[2].spriteName = "car_youxineizi_shu" + ib;
            GameInUI.instance.coinNumSprite[1].spriteName = "car_youxineizi_shu" + ic;
            GameInUI.instance.coinNumSprite[0].spriteName = "car_youxineizi_shu" + id;
        }
        else if (ic > 0)
        {
            for (int i = 0; i < len - 2; i++)
            {
                GameInUI.instance.coinNumSprite[i].gameObject.SetActive(true);
            }
            GameInUI.instance.coinNumSprite[len - 2].gameObject.SetActive(false);
            GameInUI.instance.coinNumSprite[len - 1].gameObject.SetActive(false);
            GameInUI.instance.coinNumSprite[1].spriteName = "car_youxineizi_shu" + ic;
            GameInUI.instance.coinNumSprite[0].spriteName = "car_youxineizi_shu" + id;

        }
        else
        {
            for (int i = 0; i < len - 3; i++)
            {
                GameInUI.instance.coinNumSprite[i].gameObject.SetActive(true);
            }
            GameInUI.instance.coinNumSprite[len - 3].gameObject.SetActive(false);
            GameInUI.instance.coinNumSprite[len - 2].gameObject.SetActive(false);
            GameInUI.instance.coinNumSprite[len - 1].gameObject.SetActive(false);
            GameInUI.instance.coinNumSprite[0].spriteName = "car_youxineizi_shu" + id;
        }
    }

    protected void udpateUI_beginSprint()
    {
        GameInUI.instance.sprintTimeObj.SetActive(true);
    }
    protected void updateUI_endSprint()
    {
        GameInUI.instance.sprintTimeObj.SetActive(false);
    }
    protected void updateUI_beginDrift()
    {
        GameInUI.instance.driftDistanceObj.SetActive(true);
    }
    protected void updateUI_endDrift()
    {
        GameInUI.instance.driftDistanceObj.SetActive(false);
    }
    /// <summary>
    /// Adds a fixed 0.025 per call and ignores fDelta. The time is shown in whole units,
    /// left-aligned from slot 0, with a sprite ending in 11 placed right after the last digit. For
    /// example, at 12.3: m3=1 and m4=2, so slots 0 to 2 show "1", "2" and suffix 11, and slot 3 is
    /// hidden.
    /// </summary>
    protected void updateUI_accumulateSprint(ref Vector3 velocity, float fDelta)
    {
        {
            m_fSprintTimeTmp += 0.025f;
            int m1 = (int)(m_fSprintTimeTmp) / 1000;
            int m2 = (int)(m_fSprintTimeTmp) / 100 % 10;
            int m3 = (int)(m_fSprintTimeTmp) / 10 % 10;
            int m4 = (int)(m_fSprintTimeTmp) % 10;
            int length = GameInUI.instance.sprintTime.Length;
            // The thousands digit is not taken modulo 10, so values of 10000 or more produce a
            // name ending in two digits.
            if (m1 > 0)//4位数

            {
                for (int i = 0; i < length; i++)
                {
                    GameInUI.instance.sprintTime[i].gameObject.SetActive(true);
                }
                GameInUI.instance.sprintTime[0].spriteName = "car_youxineizi_shu" + m1;
                GameInUI.instance.sprintTime[1].spriteName = "car_youxineizi_shu" + m2;
                GameInUI.instance.sprintTime[2].spriteName = "car_youxineizi_shu" + m3;
                GameInUI.instance.sprintTime[3].spriteName = "car_youxineizi_shu" + m4;
            }
            else if (m2 > 0)//3位数

            {
                for (int i = 0; i < length - 1; i++)
                {
                    GameInUI.instance.sprintTime[i].gameObject.SetActive(true);
                    GameInUI.instance.sprintTime[length - 1/*总等于可能的最大的那位index*/ ].gameObject.SetActive(false);
                }
                GameInUI.instance.sprintTime[0].spriteName = "car_youxineizi_shu" + m2;
                GameInUI.instance.sprintTime[1].spriteName = "car_youxineizi_shu" + m3;
                GameInUI.instance.sprintTime[2].spriteName = "car_youxineizi_shu" + m4;
                GameInUI.instance.sprintTime[3].spriteName = "car_youxineizi_shu" + 11;
            }
            else if (m3 > 0)
            {
                for (int i = 0; i < length - 2; i++)
                {
                    GameInUI.instance.sprintTime[i].gameObject.SetActive(true);
                }
                GameInUI.instance.sprintTime[length - 2].gameObject.SetActive(false);
                GameInUI.instance.sprintTime[length - 1/*总等于可能的最大的那位index*/ ].gameObject.SetActive(false);
                GameInUI.instance.sprintTime[0].spriteName = "car_youxineizi_shu" + m3;
                GameInUI.instance.sprintTime[1].spriteName = "car_youxineizi_shu" + m4;
                GameInUI.instance.sprintTime[2].spriteName = "car_youxineizi_shu" + 11;
            }
            else
            {
                for (int i = 0; i < length - 3; i++)
                {
                    GameInUI.instance.sprintTime[i].gameObject.SetActive(true);
                }
                GameInUI.instance.sprintTime[length - 3].gameObject.SetActive(false);
                GameInUI.instance.sprintTime[length - 2].gameObject.SetActive(false);
                GameInUI.instance.sprintTime[length - 1/*总等于可能的最大的那位index*/ ].gameObject.SetActive(false);
                GameInUI.instance.sprintTime[0].spriteName = "car_youxineizi_shu" + m4;
                GameInUI.instance.sprintTime[1].spriteName = "car_youxineizi_shu" + 11;
            }
        }
    }
    /// <summary>
    /// Each call adds velocity.z times 0.025 both to the current drift and to GameInUI's
    /// totalDriftDistance. A backward z velocity makes the distance shrink. The digits are
    /// left-aligned like the sprint time, followed by a sprite ending in 10.
    /// </summary>
    protected void updateUI_accumulateDrift(ref Vector3 velocity, float fDelta)
    {
        m_fDriftDstTmp += (velocity.z) * (0.025f);
        GameInUI.instance.totalDriftDistance += velocity.z * 0.025f;
        int l = (int)m_fDriftDstTmp / 1000;
        int m = (int)(((int)m_fDriftDstTmp / 100) % 10);
        int n = ((int)(((int)m_fDriftDstTmp / 10) % 10));
        int o = ((int)(m_fDriftDstTmp)) % 10;
        int length = GameInUI.instance.driftDistance.Length;
        if (m_fDriftDstTmp >= 10)

        {
        }//漂移成功范围

        // At a forward speed of 20, each call adds 0.5. After 30 calls the distance is 15, so n=1
        // and o=5: slots 0 to 2 show "1", "5" and suffix 10, and slot 3 is hidden.
        if (l > 0)//4位数

        {
            for (int i = 0; i < length; i++)
            {
                GameInUI.instance.driftDistance[i].gameObject.SetActive(true);
            }
            GameInUI.instance.driftDistance[0].spriteName = "car_youxineizi_shu" + l;
            GameInUI.instance.driftDistance[1].spriteName = "car_youxineizi_shu" + m;
            GameInUI.instance.driftDistance[2].spriteName = "car_youxineizi_shu" + n;
            GameInUI.instance.driftDistance[3].spriteName = "car_youxineizi_shu" + o;
        }
        else if (m > 0)//3位数

        {
            for (int i = 0; i < length - 1; i++)
            {
                GameInUI.instance.driftDistance[i].gameObject.SetActive(true);
            }
            GameInUI.instance.driftDistance[length - 1].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[GameInUI.instance.driftDistance.Length - 1].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[0].spriteName = "car_youxineizi_shu" + m;
            GameInUI.instance.driftDistance[1].spriteName = "car_youxineizi_shu" + n;
            GameInUI.instance.driftDistance[2].spriteName = "car_youxineizi_shu" + o;
            GameInUI.instance.driftDistance[3].spriteName = "car_youxineizi_shu" + 10;

        }
        else if (n > 0)
        {
            for (int i = 0; i < length - 2; i++)
            {
                GameInUI.instance.driftDistance[i].gameObject.SetActive(true);
            }
            GameInUI.instance.driftDistance[length - 1].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[length - 2].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[0].spriteName = "car_youxineizi_shu" + n;
            GameInUI.instance.driftDistance[1].spriteName = "car_youxineizi_shu" + o;
            GameInUI.instance.driftDistance[2].spriteName = "car_youxineizi_shu" + 10;
        }
        else
        {
            for (int i = 0; i < length - 3; i++)
            {
                GameInUI.instance.driftDistance[i].gameObject.SetActive(true);
            }
            GameInUI.instance.driftDistance[length - 1].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[length - 2].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[length - 3].gameObject.SetActive(false);
            GameInUI.instance.driftDistance[0].spriteName = "car_youxineizi_shu" + o;
            GameInUI.instance.driftDistance[1].spriteName = "car_youxineizi_shu" + 10;
        }

    }
    #endregion

    #region Achievement UI
    /// <summary>
    /// Game time before which increaseBonus skips its redraw. It starts at 0, so the first call
    /// always redraws.
    /// </summary>
    float m_fLastIncBonusTm = 0.0f;
    #endregion
}
