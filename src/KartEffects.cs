/*
 * Timed effects driven through IEffect, the interface held in KartController's slot array. The
 * kart calls UpdateDelta with the frame time, and when it returns false, clears the slot and calls
 * EffFinalize. EffFinalize does the closing work, such as restoring a speed, re-enabling physics
 * or firing a callback. Most effects count a fixed lifetime down, and RunCommand lets a caller
 * reset, end or query some of them.
 */
using UnityEngine;


public class KartEffects {

    public enum EffCmd
    {
        Reset = 0,
        SetTransfrom,
        GameOver,
        IsFinalized,
    };

    /// <summary>
    /// RunCommand results depend on the command. Every class here returns 0, except DelyCallBack,
    /// which answers 1 to IsFinalized once it has been finalized.
    /// </summary>
    public interface IEffect
    {
        int RunCommand(EffCmd nCmd, object o1, object o2);
        bool UpdateDelta(float fDelta, int nFlg);
        void EffFinalize();
    }

    #region PrefectDrive
    /// <summary>
    /// Repeats the perfect-drive UI effect each time more than 10 seconds have accumulated, until
    /// GameOver clears m_KeepAlive; Reset restarts the count.
    /// </summary>
    public class PrefectDrive : IEffect
    {
        protected KartController m_pPlayer;
        protected float m_fMxDelta;
        protected bool m_KeepAlive;

        public PrefectDrive(KartController pPlayer)
        {
            m_pPlayer = pPlayer;
            m_fMxDelta = 0.0f;
            m_KeepAlive = true;
        }
        #region IEffect Members

        public bool UpdateDelta(float fDelta, int nFlg)
        {
            m_fMxDelta += fDelta;
            if (m_fMxDelta > 10.0f)
            {
                m_pPlayer.PlayEffect_PrefectDrive();
                m_fMxDelta = 0.0f;
            }
            return m_KeepAlive;
        }

        public void EffFinalize()
        {
        }

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            if (nCmd == EffCmd.Reset)
            {
                m_fMxDelta = 0.0f;
            }
            else if (nCmd == EffCmd.GameOver)
            {
                m_KeepAlive = false;
            }
            return 0;
        }
        #endregion
    }
    #endregion

    #region DelyCallBack

    public delegate void pfnDelyCallback(object pData, int nKey, float fElpise);
    /// <summary>
    /// Counts m_fDelyTime down and ends once it reaches 0. The callback runs from EffFinalize, not
    /// UpdateDelta, with the elapsed time m_fTotalTime - m_fDelyTime. A 2 s delay that runs out
    /// reports 2 plus the last tick's overshoot, while one replaced after 0.5 s reports 0.5.
    /// </summary>
    public class DelyCallBack : IEffect
    {
        private pfnDelyCallback m_fnCallback;
        private int m_nKey;
        private float m_fDelyTime;
        private float m_fTotalTime;
        private bool m_bFinalized;

        public DelyCallBack(pfnDelyCallback pfn, int nKey, float fDelyTime)
        {
            m_fDelyTime = fDelyTime;
            m_fTotalTime = fDelyTime;
            m_fnCallback = pfn;
            m_nKey = nKey;
            m_bFinalized = false;
        }
        #region IEffect Members

        public bool UpdateDelta(float fDelta, int nFlg)
        {
            m_fDelyTime -= fDelta;
            return m_fDelyTime > 0.0f;
        }

        public void EffFinalize()
        {
            // m_bFinalized makes the callback fire at most once.
            if (m_bFinalized == true)
            {
                return;
            }
            m_bFinalized = true;
            if (m_fnCallback != null)
            {
                m_fnCallback(null, m_nKey, m_fTotalTime - m_fDelyTime);
            }
        }

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            if (nCmd == EffCmd.GameOver)
            {
                // GameOver zeroes the remaining time, so the next UpdateDelta ends the effect and
                // the callback reports the full delay.
                m_fDelyTime = 0.0f;
                return 0;
            }
            else if (nCmd == EffCmd.IsFinalized)
            {
                return m_bFinalized ? 1 : 0;
            }
            return 0;
        }
        #endregion
    }

    #endregion
    #region NpcAlg_MxSpeedAddMod

    /// <summary>
    /// Raises an NPC's m_fMaxSpeed toward its initial value plus fMxSpeedAdd * 22.5 over
    /// m_fMxEffTime seconds, then eases it back over the same span, and restores the initial value
    /// in EffFinalize. It holds without advancing while the race is Waiting and ends at Over.
    /// </summary>
    public class NpcAlg_MxSpeedAddMod : IEffect
    {
        protected NpcController m_pController;
        protected float m_fInitMxspeed;
        protected float m_fMxEffTime;        // Mx Effect Time
        protected float m_fCurEffTime;
        protected float m_fMxspeedAdd;

        public NpcAlg_MxSpeedAddMod(NpcController pCtrl, float fMxEffTm, float fMxSpeedAdd)
        {
            m_pController = pCtrl;
            m_fInitMxspeed = m_pController.m_fMaxSpeed;
            m_fMxEffTime = fMxEffTm;
            m_fCurEffTime = 0.0f;
            m_fMxspeedAdd = fMxSpeedAdd * 22.5f;
        }
        #region IEffect Members

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            return 0;
        }

        public bool UpdateDelta(float fDelta, int nFlg)
        {
            switch (KartController.g_nRaceState)
            {
                case KartController.raceState.Waiting:
                    return true;
                case KartController.raceState.Over:
                    return false;
                default:
                    break;
            }

            m_fCurEffTime += fDelta;
            if (m_fCurEffTime < m_fMxEffTime)
            {
                // Each tick lerps from the current value, not the starting one, by the elapsed
                // fraction, so the approach speeds up as the phase goes on. Example: in a 2 s
                // effect with 1 s elapsed, the cap moves halfway from its current value to the
                // target.
                float fHalf = m_fCurEffTime / m_fMxEffTime;
                m_pController.m_fMaxSpeed = Mathf.Lerp(m_pController.m_fMaxSpeed, m_fInitMxspeed + m_fMxspeedAdd, fHalf);
            }
            else
            {
                // The second phase uses the time past m_fMxEffTime. Once that exceeds another
                // m_fMxEffTime the effect ends, so it lives about twice m_fMxEffTime of Start
                // time.
                float fHalf = (m_fCurEffTime - m_fMxEffTime) / m_fMxEffTime;
                if (fHalf > 1.0f)
                {
                    return false;
                }
                m_pController.m_fMaxSpeed = Mathf.Lerp(m_pController.m_fMaxSpeed, m_fInitMxspeed, fHalf);
            }
            return true;
        }

        public void EffFinalize()
        {
            m_pController.m_fMaxSpeed = m_fInitMxspeed;
        }
        #endregion
    }

    #endregion

    #region GearSwitch

    /// <summary>
    /// Shows the gear-switch object for 0.35 s from creation and hides it on finalize.
    /// </summary>
    public class GearSwitch : IEffect
    {
        protected Transform m_gearTransfrom;
        protected float m_fMxDelta = 0.35f;

        public GearSwitch(Transform gearTransfrom)
        {
            m_gearTransfrom = gearTransfrom;
            m_gearTransfrom.gameObject.SetActive(true);
        }
        #region IEffect Members

        public bool UpdateDelta(float fDelta, int nFlg)
        {
            m_fMxDelta -= fDelta;
            return m_fMxDelta > 0.0f;
        }

        public void EffFinalize()
        {
            m_gearTransfrom.gameObject.SetActive(false);
        }

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            return 0;
        }
        #endregion
    }

    #endregion

    #region NormalState
    public delegate void pfnUpdateRun(float fDelta);
    /// <summary>
    /// Forwards each tick to the supplied delegate and never ends on its own; the second
    /// UpdateDelta argument is ignored.
    /// </summary>
    public class KartRunEffect : IEffect
    {
        KartController m_pKart;
        pfnUpdateRun m_fnUpdateRun;
        public KartRunEffect(KartController pKart, pfnUpdateRun fnUpdateRun)
        {
            m_pKart = pKart;
            m_fnUpdateRun = fnUpdateRun;
        }
        #region IEffect Members

        public bool UpdateDelta(float fDelta, int nIsOnRoad)
        {
            m_fnUpdateRun(fDelta);
            return true;
        }

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            return 0;
        }

        public void EffFinalize()
        {
        }
        #endregion
    }
    #endregion

    #region KartCrash

    /// <summary>
    /// Disables the kart's shadow and physics on creation and runs KartController.updateCrashed
    /// each tick for 0.65 s. EffFinalize then re-enables both.
    /// </summary>
    public class KartCrashedEffect : IEffect
    {
        protected KartController m_pController;
        protected float m_fMaxDelta = 0.65f;

        public KartCrashedEffect(KartController pControllor)
        {
            m_pController = pControllor;
            m_pController.EnableMod(false);
        }
        static Quaternion kartRotation = Quaternion.Euler(0.0f, 8.0f, 2.0f);
        #region IEffect Members

        public bool UpdateDelta(float fDelta, int nIsOnRoad)
        {
            m_fMaxDelta -= fDelta;
            m_pController.updateCrashed(fDelta);
            return m_fMaxDelta > 0.0f;
        }

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            return 0;
        }

        public void EffFinalize()
        {
            m_pController.EnableMod(true);
        }
        #endregion
    }

    #endregion
   
    #region KartLanding
    /// <summary>
    /// Lives 0.8 s and then clears the given animator's controller; pAnim must not be null, since
    /// EffFinalize dereferences it.
    /// </summary>
    public class KartLanding : IEffect
    {
        protected KartController m_pPlayer;
        protected float m_fMxDelta;
        protected Animator m_pAnimator;

        public KartLanding(KartController pPlayer, Animator pAnim)
        {
            m_pPlayer = pPlayer;
            m_fMxDelta = 0.8f;
            m_pAnimator = pAnim;
        }
        #region IEffect Members

        public bool UpdateDelta(float fDelta, int nFlg)
        {
            m_fMxDelta -= fDelta;
            return m_fMxDelta > 0.0f;
        }

        public void EffFinalize()
        {
            m_pAnimator.runtimeAnimatorController = null;
        }

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            return 0;
        }
        #endregion
    }
    #endregion

    #region GameEndFireworks
    /// <summary>
    /// Spawns a pair of firework objects 5 units either side of the waypoints getForwardWayPt
    /// returns for 4, 6 and 8, skipping any that come back null, and plays two sounds per pair. It
    /// ends once less than 1 s of its 5 s remains, so it lasts about 4 s.
    /// </summary>
    public class GameEndFireworks : IEffect
    {
        private KartController m_pPlayer;
        private GameObject m_pFireworks;
        private GameObject[] m_pPlayingFireL;
        private GameObject[] m_pPlayingFireR;
        private float m_fMaxDelta;

        public GameEndFireworks(KartController pPlayer)
        {
            m_fMaxDelta = 5.0f;
            m_pPlayer = pPlayer;
            m_pFireworks = Resources.Load("Effect/c5_tx_sl") as GameObject;
            int n = 3;
            m_pPlayingFireL = new GameObject[n];
            m_pPlayingFireR = new GameObject[n];
            for (int i = 0, j = 4; i < n; ++i, j += 2)
            {
                RoadInfo.WPInfo pData = m_pPlayer.getForwardWayPt(j);
                if (pData == null)
                {
                    continue;
                }
                // Crossing the waypoint direction with up gives a horizontal side vector, so the
                // fireworks flank the road.
                Vector3 rVec = Vector3.Cross(pData.direction, Vector3.up);
                rVec.Normalize();
                Vector3 fir0 = rVec * 5.0f + pData.position;
                Vector3 fir1 = rVec * -5.0f + pData.position;
                m_pPlayingFireL[i] = Object.Instantiate(m_pFireworks, fir0, Quaternion.identity) as GameObject;
                m_pPlayingFireR[i] = Object.Instantiate(m_pFireworks, fir1, Quaternion.identity) as GameObject;

                AudioSource.PlayClipAtPoint(SoundManager.fireWork, m_pFireworks.transform.localPosition, SoundManager.vol);
                AudioSource.PlayClipAtPoint(SoundManager.gameOverBoostDownClip, m_pPlayer.transform.localPosition, SoundManager.vol);
            }
        }
        #region IEffect Members

        public int RunCommand(EffCmd nCmd, object o1, object o2)
        {
            return 0;
        }

        public bool UpdateDelta(float fDelta, int nFlg)
        {
            m_fMaxDelta -= fDelta;
            return m_fMaxDelta > 1.0f;
        }

        public void EffFinalize()
        {

        }
        #endregion
    }
    #endregion
}
