/*
 * Runs the player's kart on top of KartController. ColliderInitialize loads effect prefabs and
 * sounds, wires the drift callbacks into two steering argument slots, and fills a NitroData tank
 * from the selected car's totals. After that, each step of the run effect calls updateRun, which
 * gets a nitro force from updateNitroForce, moves the kart through the current steering
 * controller, and places the shadow. Drifting and pickups fill the tank, and toggleNitroStatus or
 * the timed boost feed it into the m_pSprint or m_pSprint2 slots. Contacts are handled by the
 * other object's tag, and race, UI and pickup events arrive through RunCommand.
 */
using UnityEngine;

public class PlayerController : KartController
{
    /// <summary>
    /// Two entries share the same drift callbacks: index 0 is set up for normal steering and index
    /// 1 for drifting by Cmd_SetCtrlMod, and onGameOver ends the drift through index 1.
    /// </summary>
    protected SteerArg[]								m_pSteerArg;
    /// <summary>
    /// This class assigns it in Cmd_SetCtrlMod, as a gravity or button controller, and at race
    /// over, as an AI controller; updateRun calls it on every step.
    /// </summary>
    protected SteerCtrl									m_pSteer;
    /// <summary>
    /// Car max-speed factor multiplied by g_fBaseSpeed in initKartArg, then passed to
    /// updateVelocity each step.
    /// </summary>
    protected float 									m_fMaxSpeed;
    protected Transform									m_driftEffect;
    public	Transform									m_nitroEffect;			//红光
    protected Transform									m_nitroEffectSpeed;		//速度线	
    protected AudioSource								driftSound;			//漂移音效
    protected AudioSource								sprintSound;		//加速音效	
    public AudioSource									boostSound;			//引擎声	
    protected GameObject								effectObj;
    protected GameObject								eatCoinEffect;		//吃钱特效
    protected GameObject								eatNitroEffect;		//吃氮气特效
    protected GameObject								passAccBordEffect;	//特效
    protected GameObject								passCheckPoint;		//检查点特效
    protected GameObject								coinAnimation;		//金币飞出动画
    protected GameObject								normalCar;
    /// <summary>
    /// 1 when sound is enabled and 0 when muted; used as the volume of the one-shot clips played at
    /// the kart, so muting also silences those clips.
    /// </summary>
    private float volume;

    /// <summary>
    /// Gates every phoneShake call; SoundSet refreshes it from the "Shake" preference.
    /// </summary>
    private bool isShake = true;
    protected AchievementInfo							m_pAchivement;
    /// <summary>
    /// Private copy of the car's acceleration values, each scaled by 0.04 in initKartArg.
    /// </summary>
    protected float[]									m_pfAcceleration;
    /// <summary>
    /// The player's nitro tank, filled by drifting and pickups and drained while m_pSprint points
    /// at it.
    /// </summary>
    protected NitroData									m_nitroData;
    /// <summary>
    /// Points at m_nitroData while the player's nitro is switched on and is null otherwise;
    /// onSprint sets it back to null when the tank runs dry.
    /// </summary>
    protected NitroData									m_pSprint;
    /// <summary>
    /// Separate timed boost that takes priority over m_pSprint and blocks the sprint button while
    /// set.
    /// </summary>
    protected NitroData									m_pSprint2;
    /// <summary>
    /// Which slot was active on the previous step (0 none, 1 player nitro, 2 timed boost), so begin
    /// and end effects fire only when the state changes.
    /// </summary>
    protected int										m_nLastSprint;
    /// <summary>
    /// Damage dealt per collision, ten times the car's damage-to-health ratio, returned through
    /// Cmd_GetDmgHP.
    /// </summary>
    protected float										m_fDmgHp;
    /// <summary>
    /// The racer currently told to show a target tip, so it can be told to hide it when the target
    /// changes or the race ends.
    /// </summary>
    private KartController							m_pLastDstTipKart;
    /// <summary>
    /// Steer state of the first two wheels: -1 turned left, 0 straight, 1 turned right.
    /// </summary>
    protected int										m_nLastWlRotY;
    /// <summary>
    /// Earliest Time.time at which the next coin pickup may spawn its visual effects.
    /// </summary>
    private float time;
    #region public methods
    public PlayerController()
    {
    }

    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        // The base class runs first; after it, m_gmKart is read to find the child effects and
        // sounds below.
        base.ColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        setDefaultEffect();
        // While the state is Waiting, updateRun forces the steering input to zero, so the kart
        // cannot turn before the race starts.
        g_nRaceState = raceState.Waiting;
        g_pFireParticle = Resources.Load("ParticleEffect/huohua") as GameObject;
        g_pFireParticle2 = Resources.Load("ParticleEffect/huohua2") as GameObject;
        g_pLandingDustyParticle = Resources.Load("ParticleEffect/luodihui") as GameObject;
        // FindChild looks children up by name, so the kart prefab and the main camera must contain
        // each of these children; if one is missing, the following .gameObject or GetComponent
        // call throws.
        m_driftEffect = m_gmKart.transform.FindChild("piaoyiTeXiao");
        m_nitroEffect = Camera.main.transform.FindChild("FengXian");
        m_nitroEffectSpeed = m_gmKart.transform.FindChild("jiasu");
        driftSound = m_gmKart.transform.FindChild("SkidSoundObject").GetComponent<AudioSource>();
        sprintSound = m_gmKart.transform.FindChild("SprintSoundObject").GetComponent<AudioSource>();
        boostSound = m_gmKart.GetComponent<AudioSource>();
        effectObj = m_gmKart.transform.FindChild("EatExplosion").gameObject;
        eatCoinEffect = Resources.Load("GameInProp/EatCoin") as GameObject;
        eatNitroEffect = Resources.Load("GameInProp/EatNitro") as GameObject;
        passAccBordEffect = Resources.Load("GameInProp/EatSpeed") as GameObject;
        passCheckPoint = Resources.Load("GameInProp/EatCheckPoint") as GameObject;
        coinAnimation = Resources.Load("GameInProp/SmallCoinAnimation") as GameObject;
        normalCar = m_gmKart.transform.FindChild("CarBody/NormalCar").gameObject;


        // Both slots get the same drift callbacks, so drift begin, end and accumulation behave the
        // same whichever control mode later sets the angles.
        m_pSteerArg = new SteerArg[2];
        for (int ii = 0; ii < m_pSteerArg.Length; ++ii)
        {
            m_pSteerArg[ii].m_pfnBeginDrift = beginDrift;
            m_pSteerArg[ii].m_pfnEndDrift = endDrift;
            m_pSteerArg[ii].m_pfnAccumulateDrift = accumulateDrift;
        }
        // The tank must exist before initKartArg calls InitAsNormal and before setIncNitro below.
        m_nitroData = new NitroData();
        // No nitro slot is active at start, so updateNitroForce returns 0 until the player presses
        // the sprint button or a boost is granted.
        m_pSprint = m_pSprint2 = null;
        // The UI sprint button now calls toggleNitroStatus; ColliderFinalize clears this binding.
        RacingUI.instance.m_pfnSprintTrigger = toggleNitroStatus;

        m_gmKart.gameObject.transform.FindChild("MiniMapPoint").gameObject.SetActive(false);
        //初始化玩家车辆数据
        UserCarData carData = LevelEnsure._userCarData;
        // Every argument is a car total read from the player's car data, and initKartArg rescales
        // these totals into the units the physics uses.
        initKartArg(
            carData.getCarDataMessage().carName,			//carName
            carData.GetTotalMaxSpeedQuotiety(),			//max speed
            carData.GetTotalCarAcceleration(),			//acceleration speed
            carData.GetTotalfNitroMxSpeed(),					//nitro max speed
            carData.GetTotalDriftQuotiety(),				//skid reduce
            carData.GetTotalCarNitrogen(),				//nitro max capacity
            carData.GetTotalfDirftNitroAccl(),					//drift nitro gain
            carData.accelerationConsumeNitrogen(),				//nitro reduce per update
            carData.GetTotalSteerControl(),				//steering control
            carData.getTotalHealth() / carData.getTotalHealth(),//当前的最大血量
            carData.getDamageHealth() / carData.getTotalHealth()//碰撞的扣除血量
            );

        //红光效果移除
        putEffect(nEffect_Prefectdrive, null, null);

        // Created here because the drift, sprint, flight and contact handlers all report to it.
        m_pAchivement = new AchievementInfo();
        m_pAchivement.Initialize(this);

        // IncNitro adds the given fraction of capacity, so a value of 1 starts the guided race
        // with a full tank.
        if (NewPlayerGuideFunc.isNewPlayerGuide) {
            setIncNitro(1f);
        }
    }

    /// <summary>
    /// The value is a fraction of tank capacity, not an absolute amount; for example, 0.25 on a
    /// capacity of 120 adds 30, and the result is capped at capacity.
    /// </summary>
    public void setIncNitro(float value) {
        m_nitroData.IncNitro(value);
    }

    /// <summary>
    /// A "Sound" preference of 0 means sound is on, and nWhy then decides only the engine sound: 0
    /// keeps it muted, while 1 and 2 unmute it. Any other preference value mutes all three sources
    /// and sets volume to 0.
    /// </summary>
    public void SoundSet(int nWhy) {
        /*true 声音静音
		 * false 声音取消静音
		 */
        if (PlayerPrefs.GetInt("Sound", 0) == 0) {	//从PlayerPrefs获取声音开关

            driftSound.mute = false;				//漂移音效设置为false
            sprintSound.mute = false;				//加速音效设置为false
            volume = 1f;							//volume用来设置金币飞走时的声音
            switch (nWhy) {
                case 0:								//进入游戏时即void Awake()时
                    boostSound.mute = true;		//引擎音效设置为True
                    break;
                case 1:								//PAUSE游戏(即游戏暂停:此时播放背景音乐)
                    boostSound.mute = false;	//引擎音效设置为false
                    break;
                case 2:								//游戏开始
                    boostSound.mute = false;	//引擎音效设置为false
                    break;
            }
        } else {
            driftSound.mute = true;						//与之相反
            sprintSound.mute = true;
            boostSound.mute = true;
            volume = 0f;
        }
        // Preference values other than 0 and 1 leave isShake unchanged.
        if (PlayerPrefs.GetInt ("Shake", 0) == 0) {		//true 震动开关
            isShake = true;								//false 震动开关
        } else if (PlayerPrefs.GetInt ("Shake", 0) == 1) {
            isShake = false;
        }
        // Background music is started here on every call, whatever sound setting was chosen.
        if (CameraController.g_pMainCamera != null) {	//播放背景音乐(游戏一开始就应该初始化或开始游戏)
            CameraController.g_pMainCamera.PlayBackGroundSound ();
        }
    }

    public void onGameOver() {
        // Ends the drift through the drift slot and runs the sprint end effects, so effects and
        // sounds stop when the race ends.
        endDrift(0f, ref m_pSteerArg[1]);
        endSprint(0);

    }

    public override bool IsOnNitro() {
        // True if either the player's nitro or a timed boost is active; used to decide who wins a
        // kart collision and whether a quarter-pipe boost may start.
        return m_pSprint != null || m_pSprint2 != null;
    }
    #endregion

    #region internal methods

    //开始漂移的时候音效等设置
    protected void beginDrift(float fSteer, ref SteerArg arg) {
        // The steering controller calls this through m_pSteerArg. It turns on the skid sound and
        // effect, tells the achievement tracker and camera, and stops collisions between objects
        // on the kart-only layer.
        driftSound.volume = g_fMinFlyTime;
        m_driftEffect.gameObject.SetActive(true);
        m_pAchivement.beginDrift();

        CameraController g_camera = CameraController.g_pMainCamera;

        if (g_camera != null) {
            g_camera.beginDriftMoveCamera();
        }

        // Collisions within the kart-only layer are turned back on in endSprint; endDrift does not
        // touch this setting.
        Physics.IgnoreLayerCollision(IKartObj.g_nLayerIndex_KartOnly, IKartObj.g_nLayerIndex_KartOnly, true);
    }
    //结束漂移时音效等结束
    protected void endDrift(float fSteer, ref SteerArg arg) {
        // Clearing RacingUI.instance.bDrift means the next updateRun passes "not drifting" to the
        // steering controller.
        driftSound.volume = 0f;
        m_driftEffect.gameObject.SetActive(false);
        m_pAchivement.endDrift();
        RacingUI.instance.bDrift = false;

        CameraController g_camera = CameraController.g_pMainCamera;

        if (g_camera != null) {
            g_camera.endDriftMoveCamera();
        }
    }
    protected void accumulateDrift(float fSteer, ref SteerArg arg, float fDelta) {
        // The achievement tracker gets a step of 1/targetFrameRate (about 0.0167 s at 60), while
        // the nitro gain below uses fDelta.
        m_pAchivement.accumulateDrift(ref m_velocity, 1f / Application.targetFrameRate);

        // Drifting fills the tank at the production rate, scaled by fDelta and Time.timeScale and
        // capped at capacity.
        m_nitroData.AccumulateNitro(fDelta);
    }

    //开始氮气增压
    protected virtual void beginSprint(NitroData pNitro, int nNewState) {	//氮气激活(点击Button时开始)
        // updateNitroForce calls this once, when either nitro slot becomes active or the active
        // slot changes.
        m_nitroEffect.gameObject.SetActive(true);									//开启风眩特效
        m_nitroEffectSpeed.gameObject.SetActive(true);								//加速线
        sprintSound.volume = 1f;
        sprintSound.Play();															//开启加速音效
        // A one-shot sprint clip plays in addition to the looping sprint sound.
        AudioSource.PlayClipAtPoint(SoundManager.sprintClip, transform.localPosition, SoundManager.vol);
        m_pAchivement.beginSprint();

        CameraController g_camera = CameraController.g_pMainCamera;

        if (g_camera != null) {
            g_camera.beginSprintMoveCamera();
        }

        // Karts on the kart-only layer pass through each other while boosting.
        Physics.IgnoreLayerCollision(IKartObj.g_nLayerIndex_KartOnly, IKartObj.g_nLayerIndex_KartOnly, true);

    }

    //结束氮气增压
    protected virtual void endSprint(int nNewState) {		//(氮气结束或不激活时)
        // Called once when updateNitroForce sees that no slot is active, and from onGameOver.
        m_pAchivement.endSprint();
        m_nitroEffect.gameObject.SetActive(false);									//关闭特效
        m_nitroEffectSpeed.gameObject.SetActive(false);
        sprintSound.volume = 0f;													//音效
        sprintSound.Stop();
        CameraController g_camera = CameraController.g_pMainCamera;
        if (g_camera != null) {
            g_camera.endSprintMoveCamera();
        }

        // Restores collisions between objects on the kart-only layer.
        Physics.IgnoreLayerCollision(IKartObj.g_nLayerIndex_KartOnly, IKartObj.g_nLayerIndex_KartOnly, false);

    }

    //氮气增压时
    protected virtual void onSprint(ref NitroData pNitro, float fDelta) {
        // pNitro is passed by ref, so setting it to null clears the caller's field (m_pSprint or
        // m_pSprint2), and updateNitroForce then ends the boost on the next step. ConsumptNitro
        // reports false only once the amount would drop below zero; a tank that lands exactly on 0
        // still gives one more step.
        if (!pNitro.ConsumptNitro(fDelta)) {
            pNitro = null;
        }
        m_pAchivement.accumulateSprint(ref m_velocity, 1f / Application.targetFrameRate);
    }

    //根据中心点 轴向 角度对圆绕圈旋转
    private static void qRotateAround(Transform trn, Vector3 center, Vector3 axis, float angle) {

        // Moves trn around center by angle degrees about axis. For example, pos (1,0,0), center at
        // the origin, axis up and angle 90 gives (0,0,-1). The new rotation is rot conjugated by
        // the current rotation (Inverse(myRot) * rot * myRot), not the old rotation multiplied by
        // rot.
        Vector3 pos = trn.position;
        Quaternion rot = Quaternion.AngleAxis(angle, axis); // get the desired rotation
        Vector3 dir = pos - center; // find current direction relative to center
        dir = rot * dir; // rotate the direction
        trn.position = center + dir; // define new position
        Quaternion myRot = trn.rotation;
        trn.rotation = Quaternion.Inverse(myRot) * rot * myRot;
    }
    //氮气种类的激活
    protected	void	toggleNitroStatus() {
        // The button does nothing while a timed boost is active. Otherwise it toggles the player's
        // nitro, and switching on works only if the tank holds some nitro.
        if (m_pSprint2 != null) {		//如果m_pSprint2已经被初始化,说明这是碰到气球后的一次性氮气(如果已经氮气,再次碰到氮气球则替换当前的无效)
            return;
        }										//否则正常氮气
        if (m_pSprint != null) {
            m_pSprint = null;
        } else {
            if (m_nitroData.HasNitro()) {
                m_pSprint = m_nitroData;
            }
        }
    }
    /// <summary>
    /// Starts a fresh five-second boost whose force is the car's nitro max speed times 22.5; any
    /// timed boost already running is replaced, which restarts its timer.
    /// </summary>
    protected	void	boostSuperSpeed2() {
        UserCarData pCarData = LevelEnsure._userCarData;
        m_pSprint2 = new NitroData();
        m_pSprint2.InitAsSuperBoost(5f, pCarData.GetTotalfNitroMxSpeed());
    }
    /// <summary>
    /// Chooses the active slot each step, timed boost first and then the player's nitro, and
    /// returns its added speed. The first step in a slot calls beginSprint, later steps drain it
    /// through onSprint, and the first step with no slot calls endSprint and returns 0.
    /// </summary>
    protected	float	updateNitroForce(float fDelta) {
        float fNitroForce;
        if (m_pSprint2 != null) {		//限时的氮气状态
            fNitroForce = m_pSprint2.m_fNitroAddSpeed;
            // Switching directly from one slot to the other calls beginSprint again without an
            // endSprint in between.
            if (m_nLastSprint != 2) {
                beginSprint(m_pSprint2, 2);
                m_nLastSprint = 2;
            } else {
                onSprint(ref m_pSprint2, fDelta);
            }
        } else {
            if (m_pSprint != null) {	//玩家点击后的正常氮气状态
                fNitroForce = m_pSprint.m_fNitroAddSpeed;
                if (m_nLastSprint != 1) {
                    beginSprint(m_pSprint, 1);
                    m_nLastSprint = 1;
                } else {
                    onSprint(ref m_pSprint, fDelta);
                }
            } else {				//非氮气状态(操作杆归中的情况)
                // endSprint runs only on the step where the state falls back to 0, not on every
                // step without nitro.
                if (m_nLastSprint != 0) {
                    endSprint(0);
                    m_nLastSprint = 0;
                }
                fNitroForce = 0f;
            }
        }
        return fNitroForce;
    }
    /// <summary>
    /// Slot 0 holds the run effect; the old one is finalized before being replaced. The new
    /// KartRunEffect gets updateRun as its per-step callback.
    /// </summary>
    protected	override void	setDefaultEffect() {
        const int nEffect_Run=0;
        if (m_pEffects[nEffect_Run] != null) {
            m_pEffects[nEffect_Run].EffFinalize();
        }
        m_pEffects[nEffect_Run] = new KartEffects.KartRunEffect(this, updateRun);
    }
    /// <summary>
    /// The order matters: the nitro force feeds updateVelocity, the resulting m_velocity feeds the
    /// steering controller, and the kartRotation produced by UpdateMod is used to place the shadow.
    /// </summary>
    public void updateRun(float fDelta) {
        float fNitroForce = updateNitroForce(fDelta);
        updateVelocity(m_fMaxSpeed, fNitroForce, m_pfAcceleration);			//加速度与摩擦阻力
        Quaternion kartRotation;
        float fSteer = RacingUI.instance.nSteerValue;
        // While airborne or before the race starts, steering is zeroed and the UI drift flag is
        // cleared.
        if (IsFlying() || g_nRaceState == raceState.Waiting) {
            fSteer = 0f;
            RacingUI.instance.bDrift = false;
        }
        // MovePhy is called before UpdateMod; UpdateMod also outputs the kart's rotation for the
        // shadow code below.
        m_pSteer.MovePhy(m_pSteerArg, ref m_velocity,fSteer , fDelta,  RacingUI.instance.bDrift);
        m_pSteer.UpdateMod(m_pSteerArg, ref m_velocity, m_gmKart.transform,fSteer , fDelta, out kartRotation);
        //update kart rotation-x
        m_gmKart.transform.rotation *= Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0);
        // m_fRoadRotX is in radians, and 57.29578 converts it to degrees. For example, 0.1 tilts
        // the body about 5.73 degrees and raises it 0.015 units.
        m_gmKart.transform.position += new Vector3(0, m_fRoadRotX * 0.15f, 0f);
        //update kart shadow
        if (IsFlying()) {
            //如果赛车在飞行阶段,则影子投射到下方的路面上
            const float fShadowDownMaxDist = float.MaxValue;
            Vector3 shadowDir = -transform.up;
            RaycastHit hitInfo;
            Ray shadowRay = new Ray(transform.TransformPoint(0, -1, 0), shadowDir);
            // The ray starts one unit below the kart, points along the kart's local down, is
            // limited only by the road layer mask and has no distance limit; if nothing is hit,
            // the shadow keeps its last placement.
            if (Physics.Raycast(shadowRay, out hitInfo, fShadowDownMaxDist, IKartObj.g_nLayerMask_RoadOnly)) {
                m_gmShadow.transform.rotation = transform.rotation * Quaternion.Euler(m_fRoadRotX * 57.29578f, 0, 0) * kartRotation;//实际的旋转方向，但是在空中飞的时候会有Y方向的问题
                // The shadow sits 0.15 units above the road hit point.
                m_gmShadow.transform.position = hitInfo.point + new Vector3(0f, 0.15f, 0f);
            }
        } else {
            updateKartShadow(ref kartRotation);
        }
    }

    /// <summary>
    /// Scans the ranked array for this kart and returns the racer listed right after it, or null if
    /// this kart is last or not in the array. The do-while reads index 0 before checking the
    /// length, so the array must not be empty.
    /// </summary>
    protected	KartController	findNearestDstNpc(IKartObj[] pRankRacers) {
        KartController pDstObj = null;
        int nSelSeek = 0;
        do {
            if (pRankRacers[nSelSeek++] == this) {
                if (nSelSeek < pRankRacers.Length) {
                    pDstObj = (KartController)pRankRacers[nSelSeek];
                }
                break;
            }
        } while (nSelSeek < pRankRacers.Length);
        if (pDstObj != null) {
            float fRankDist = pDstObj.m_fRankIndex - m_fRankIndex;
            if (fRankDist < 1.0f && nSelSeek < pRankRacers.Length) {
                pDstObj = (KartController)pRankRacers[nSelSeek];
            }
        }
        return pDstObj;
    }
    /// <summary>
    /// nFlg is sent as a float along with this kart: 1 when a racer becomes the target, 0 while it
    /// stays the target, and -1 when it stops being the target.
    /// </summary>
    protected	void	__notifyNpcDstTip(int nFlg, KartController pNpc) {
        cmdData pCmdData = new cmdData((float)nFlg, this);
        pNpc.RunCommand(objCmd.Cmd_UpdateNpcTips, ref pCmdData);
    }
    protected	void	_updateNearestNpcDstTips2() {
        // A null ranking skips the update and keeps the current target.
        IKartObj[] pRankRacers = RoadInfo.g_currentRoad.GetRankedRacers();
        if (pRankRacers == null) {
            return;
        }
        KartController pNewDstObj = findNearestDstNpc(pRankRacers);
        // An unchanged target is sent 0 on every update. On a change, the old target gets -1
        // before the new one gets 1.
        if (m_pLastDstTipKart == pNewDstObj) {
            if (m_pLastDstTipKart != null) {
                __notifyNpcDstTip(0, m_pLastDstTipKart);
            }
        } else {
            if (m_pLastDstTipKart != null) {
                __notifyNpcDstTip(-1, m_pLastDstTipKart);
            }
            m_pLastDstTipKart = pNewDstObj;
            if (m_pLastDstTipKart != null) {
                __notifyNpcDstTip(1, m_pLastDstTipKart);
            }
        }
    }
    protected	void	updateNearestNpcDstTips2() {
        // Tips are updated only while racing. At race over the last target is told to hide its
        // tip, and in any other state the target is simply forgotten without a notice.
        if (g_nRaceState == raceState.Start) {
            _updateNearestNpcDstTips2();
        } else {
            if (g_nRaceState == raceState.Over) {
                if (m_pLastDstTipKart != null) {
                    __notifyNpcDstTip(-1, m_pLastDstTipKart);
                    m_pLastDstTipKart = null;
                }
            } else {
                m_pLastDstTipKart = null;
            }
        }
    }
    public override void ColliderUpdate(float fDelta) {
        // After the base update, the wheels are turned using the UI steering value and the forward
        // speed, and then the achievement and target-tip updates run.
        base.ColliderUpdate(fDelta);
        updateWheel(m_pWheels, RacingUI.instance.nSteerValue, m_velocity.z, transform);
        m_pAchivement.onRunning(ref m_velocity, fDelta);
        updateNearestNpcDstTips2();
    }


    /// <summary>
    /// Every wheel spins about its x axis by g_fPhyKartHeight times fSpeed degrees per call, with
    /// no time scaling. wheels must hold at least two entries, because indexes 0 and 1 are the
    /// steered wheels.
    /// </summary>
    protected void updateWheel(Transform[] wheels, float fLR, float fSpeed, Transform chassisTrn) {
        for (int nSeek = 0; nSeek < wheels.Length; ++nSeek) {
            wheels[nSeek].Rotate(g_fPhyKartHeight * fSpeed, 0f, 0);
        }
        // Steering input within ±0.01 counts as centered. Changing sides takes two calls: wheels
        // turned right that get a left input are first set straight (state 0), and only the next
        // call turns them to -15 degrees.
        if (fLR < -0.01f) {
            if (m_nLastWlRotY < 0) {

            } else {
                if (m_nLastWlRotY > 0) {
                    for (int nSeek = 0; nSeek < 2; ++nSeek) {
                        Transform trn = wheels[nSeek];
                        trn.localEulerAngles = Vector3.zero;
                    }
                    m_nLastWlRotY = 0;
                } else {
                    for (int nSeek = 0; nSeek < 2; ++nSeek) {
                        Transform trn = wheels[nSeek];
                        trn.localEulerAngles = new Vector3(0, -15, 0);
                    }
                    m_nLastWlRotY = -1;
                }
            }
        } else {
            if (fLR > 0.01f) {
                if (m_nLastWlRotY > 0) {

                } else {
                    if (m_nLastWlRotY < 0) {
                        for (int nSeek = 0; nSeek < 2; ++nSeek) {
                            Transform trn = wheels[nSeek];
                            trn.localEulerAngles = Vector3.zero;
                        }
                        m_nLastWlRotY = 0;
                    } else {
                        for (int nSeek = 0; nSeek < 2; ++nSeek) {
                            Transform trn = wheels[nSeek];
                            trn.localEulerAngles = new Vector3(0, 15, 0);
                        }
                        m_nLastWlRotY = 1;
                    }
                }
            } else {
                if (m_nLastWlRotY < 0) {
                    for (int nSeek = 0; nSeek < 2; ++nSeek) {
                        Transform trn = wheels[nSeek];
                        trn.localEulerAngles = Vector3.zero;
                    }
                    m_nLastWlRotY = 0;
                } else {
                    if (m_nLastWlRotY > 0) {
                        for (int nSeek = 0; nSeek < 2; ++nSeek) {
                            Transform trn = wheels[nSeek];
                            trn.localEulerAngles = Vector3.zero;
                        }
                        m_nLastWlRotY = 0;
                    }
                }
            }
        }
    }


    public override void onContact(Collider contactObj, ControllerColliderHit hitObj) {
        // Reacts according to the tag of the touched object; Road, Player, Police and untagged or
        // other tags do nothing.
        Transform root = transform;
        GameObject otherGameObj = contactObj.gameObject;
        switch (otherGameObj.tag) {
            case "WMZ_ForkEnt": {
                    onContact_ForkEnt(otherGameObj);
                    break;
                }
            case "WMZ_Rail": {
                    // The contact point is converted into kart-local space, so the road callback
                    // and the spark placement below work relative to the kart.
                    Vector3 veRelative = transform.InverseTransformPoint(hitObj.point);
                    RoadInfo.g_currentRoad.OnPlayerContactRail(this, ref veRelative);
                    onContact_Rail(0.2f);
                    // Above 16, each rail contact removes 5% of forward speed (20 becomes 19); at
                    // or below 16 speed is unchanged.
                    if (m_velocity.z > 16) {
                        m_velocity.z *= 0.95f;
                    }
                    //关闭红光
                    KartEffects.IEffect pRedEff = getEffect(nEffect_Prefectdrive);
                    if (pRedEff != null) {
                        pRedEff.RunCommand(KartEffects.EffCmd.Reset, null, null);
                    }

                    if (isShake) {
                        ToolsUtil.phoneShake(50);
                    }

                    Transform kartRoot = m_gmKart.transform;
                    // The particle's name serves as a guard: while a rail spark is still attached
                    // (0.7 s), another contact adds no spark or sound.
                    if (kartRoot.FindChild("__contact_rail_fire_particle__") == null) {
                        Vector3 veLimited;
                        // The spark is kept near the kart body: x within about ±0.4, y from 0 to
                        // 0.5, and z from -2.3 to the kart length.
                        veLimited.x = Mathf.Clamp(veRelative.x, -0.39999998f, 0.39999998f);
                        veLimited.y = Mathf.Clamp(veRelative.y, 0, 0.5f);
                        veLimited.z = Mathf.Clamp(veRelative.z, -2.3f, g_fPhyKartLength);
                        GameObject gmParticle = Instantiate(g_pFireParticle, root.TransformPoint(veLimited), Quaternion.identity) as GameObject;
                        gmParticle.name = "__contact_rail_fire_particle__";
                        //播放音效
                        if (CameraController.g_pMainCamera != null && !CameraController.g_pMainCamera.isGameOver) {
                            // Played at half the current volume, so nothing is heard when sound is
                            // muted.
                            AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.startAudio[3], transform.position, volume * 0.5f);
                        }
                        gmParticle.gameObject.transform.parent = kartRoot;
                        gmParticle.transform.localEulerAngles = new Vector3(0, 45, 0);
                        Destroy(gmParticle.gameObject, 0.7f);
                    }
                    break;
                }
            case "WMZ_Road"://地形
                {
                    break;
                }
            case "WMZ_QuaterPipe": {
                    // A flight is counted before the base quarter-pipe handling runs.
                    m_pAchivement.increaseFlyCnt();
                    onContact_QuaterPipe(otherGameObj);
                    resetDirectionY();
                    PlayEffect_QuaterPipe();
                    break;
                }
            case "WMZ_AI": {
                    Vector3 pos = hitObj.point;
                    // Both AI tags take the same path and differ only in the type passed on, 1 or
                    // 2.
                    KartController pNpcObj = getComponentIKartObj(otherGameObj, 1);
                    OnAIContactPlayer(pNpcObj, pos, 1);
                    break;
                }
            case "WMZ_AI2": {
                    Vector3 pos = hitObj.point;
                    KartController pNpcObj = getComponentIKartObj(otherGameObj, 1);
                    OnAIContactPlayer(pNpcObj, pos, 2);
                    break;
                }
            case "WMZ_Player"://玩家
                {
                    break;
                }
            case "WMZ_DynamicObstacle": {
                    // Obstacle hits have no sound and no physics response once the game is over or
                    // when there is no main camera.
                    if (CameraController.g_pMainCamera != null && !CameraController.g_pMainCamera.isGameOver) {
                        AudioSource.PlayClipAtPoint(SoundManager.hitBoxAudioClip, Camera.main.transform.localPosition, SoundManager.vol);
                        onContact_DynamicObstacle(hitObj);
                    }
                    break;
                }
            case "WMZ_DynamicObstacle2": {
                    if (CameraController.g_pMainCamera != null && !CameraController.g_pMainCamera.isGameOver) {
                        AudioSource.PlayClipAtPoint(SoundManager.hitEnclosureAudioClip, Camera.main.transform.localPosition, SoundManager.vol);
                        onContact_DynamicObstacle2(hitObj);
                    }
                    break;
                }
            case "WMZ_Police": {
                    break;
                }
            case "WMZ_QuaterPipe2": {
                    // Gives a one-second timed boost with zero added force (0 × 22.5), so speed is
                    // unchanged but the sprint effects run and kart-to-kart collisions are off. No
                    // boost starts while any nitro is active.
                    if (!IsOnNitro()) {
                        m_pSprint2 = new NitroData();
                        m_pSprint2.InitAsSuperBoost(1f, 0f);
                    }
                    break;
                }
            default: {
                    break;
                }
        }
    }
    /// <summary>
    /// With nitro active, the AI kart crashes if the contact is not behind the player. Without
    /// nitro, the camera shakes and the base collision physics apply. In both cases the road is
    /// notified and a single spark is spawned.
    /// </summary>
    public override void OnAIContactPlayer(KartController pAI, Vector3 worldPos, int nType)
    {
        Transform root = transform;
        Transform chassis = m_gmKart.transform;
        Vector3 veRelative = root.InverseTransformPoint(worldPos);
        if (IsOnNitro()) {
            const float ExplodLenTestVal = -0.1f;
            // The contact is tested along local z: at z = 0.5 (in front) the AI crashes, while at
            // z = -1 (behind) nothing more happens beyond the road notice and the spark.
            if (veRelative.z > ExplodLenTestVal) {
                pAI.PlayEffect_Crashed(ref worldPos);
                CameraController.g_pMainCamera.CollisionInit(worldPos);
                m_nitroEffect.gameObject.SetActive(false);
                m_pAchivement.OnDestroyKart(pAI);
            }
        } else {
            CameraController.g_pMainCamera.CamShockYOnce();
            if (isShake) {
                ToolsUtil.phoneShake(50);
            }
            onContact_PlayerVSAI(this, pAI, worldPos);
        }
        RoadInfo.g_currentRoad.OnKartContactKart(this, pAI, ref veRelative);
        if (chassis.FindChild("__contact_kart_fire_particle__") == null) {
            Vector3 veWorld;
            // The spark is clamped to the kart's bounds, created with the kart's rotation and
            // removed after 0.5 s; its name again keeps only one alive at a time.
            veWorld.x = Mathf.Clamp(veRelative.x, -1.3f, g_fPhyKartWidth);
            veWorld.y = Mathf.Clamp(veRelative.y, 0, 0.5f);
            veWorld.z = Mathf.Clamp(veRelative.z, -2.3f, g_fPhyKartLength);
            veWorld = root.TransformPoint(veWorld);
            GameObject gmParticle = Instantiate(g_pFireParticle2, veWorld, root.rotation) as GameObject;
            gmParticle.name = "__contact_kart_fire_particle__";
            AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.startAudio[3], transform.position, volume);
            gmParticle.gameObject.transform.parent = chassis;
            Destroy(gmParticle.gameObject, 0.5f);
        }

    }
    protected override void OnFlying(float fFlyTm) {
        base.OnFlying(fFlyTm);

        // The achievement tracker gets the same fixed 1/targetFrameRate step used in the drift and
        // sprint updates.
        m_pAchivement.OnFlying(fFlyTm, ref m_velocity, 1f / Application.targetFrameRate);
    }
    protected override void onLanding(float fFlyTm) {
        // Shakes and pulls the camera, gives the car body a wobble animation through the landing
        // effect, plays the impact clip at the current volume, and leaves dust for one second.
        CameraController.g_pMainCamera.CamShockXOnce();
        CameraController.g_pMainCamera.PullCamera(1.0f, 0.65f, 1.25f);
        
        //加一个摇晃的动画效果
        Animator amt = normalCar.transform.parent.gameObject.GetComponent<Animator>();
        // The animator controller is loaded from Resources again on every landing.
        amt.runtimeAnimatorController = Resources.Load ("Animator/NormalCar") as RuntimeAnimatorController;
        
        putEffect(nEffect_Landing, amt, null);
        AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.startAudio[3], transform.position, volume);
        GameObject gmParticle = Instantiate(g_pLandingDustyParticle, transform.position, Quaternion.identity) as GameObject;
        gmParticle.transform.parent = m_gmKart.transform;
        Destroy(gmParticle, 1.0f);
        m_pAchivement.onLanding(fFlyTm);
    }
    public override int ColliderFinalize() {
        base.ColliderFinalize();
        // Unbinding the sprint button stops the UI from calling into this kart after it is
        // finalized.
        RacingUI.instance.m_pfnSprintTrigger = null;
        g_nRaceState = raceState.Over;
        g_pFireParticle = null;
        g_pFireParticle2 = null;
        // Returns -1 whatever the base call returned.
        return -1;
    }

    public float GetNitroCnt() {
        // Fill level as a fraction of capacity; for example, 30 of 120 gives 0.25. With a capacity
        // of 0 the float division gives NaN or infinity.
        return m_nitroData.GetNitroCnt();
    }
    public float GetSpeed() {
        // Reports the speed of m_pController, which can differ from m_velocity.
        return m_pController.velocity.magnitude;
    }
    public AchievementInfo GetPlayerAchievement() {
        return m_pAchivement;
    }

    #endregion

    #region IObjectExchange Members

    /// <summary>
    /// Each command is handled in place, and the method returns 0 whatever the command.
    /// </summary>
    public override int RunCommand(objCmd cmd, ref cmdData dt) {
        switch (cmd) {
            case objCmd.Cmd_IncAccelerator: {
                    // A speed pad both adds dt.f1 of capacity to the tank and starts the
                    // five-second timed boost.
                    m_nitroData.IncNitro(dt.f1);
                    boostSuperSpeed2();
                    AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.propAudio[1], transform.position, volume);
                    GameObject accEffect = Instantiate(passAccBordEffect) as GameObject;
                    accEffect.transform.parent = effectObj.transform;
                    accEffect.transform.localPosition = Vector3.zero;
                    accEffect.transform.localEulerAngles = Vector3.zero;
                    Destroy(accEffect, 0.5f);
                    break;
                }
            case objCmd.Cmd_IncCoin: {
                    m_pAchivement.increaseCoin(dt.f1);
                    AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.propAudio[0], transform.position, volume);
                    // The coin count and sound apply to every coin, but the visuals come at most
                    // once per 0.2 s; coins at t = 1.00, 1.10 and 1.25 spawn visuals at 1.00 and
                    // 1.25 only.
                    if (time<Time.time) {
                        time = Time.time + 0.2f;
                        GameObject coinEffect = Instantiate(eatCoinEffect) as GameObject;
                        coinEffect.transform.parent = effectObj.transform;
                        coinEffect.transform.localPosition = Vector3.zero;
                        coinEffect.transform.localEulerAngles = Vector3.zero;
                        Destroy(coinEffect, 0.5f);

                        GameObject coinAnimt = Instantiate(coinAnimation) as GameObject;
                        // The coin animation is placed under a scene object named "Container",
                        // which must exist.
                        coinAnimt.transform.parent = GameObject.Find("Container").transform;
                        coinAnimt.transform.localPosition = Vector3.zero;
                        coinAnimt.transform.localScale = Vector3.one;
                    }


                    break;
                }
            case objCmd.Cmd_IncNitro: {
                    m_nitroData.IncNitro(dt.f1);
                    AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.propAudio[1], transform.position, volume);
                    GameObject nitroEffect = Instantiate(eatNitroEffect) as GameObject;
                    nitroEffect.transform.parent = effectObj.transform;
                    nitroEffect.transform.localPosition = Vector3.zero;
                    nitroEffect.transform.localEulerAngles = Vector3.zero;
                    Destroy(nitroEffect, 0.5f);
                    break;
                }
            case objCmd.Cmd_SuperNitro: {
                    boostSuperSpeed2();
                    break;
                }
            case objCmd.Cmd_GetDmgHP: {
                    // The damage value goes back to the caller through the ref argument.
                    dt.f1 = m_fDmgHp;
                    break;
                }
            case objCmd.Cmd_OnRaceOver: {
                    // Ends the race: stops drift and sprint effects, mutes the audio, and switches
                    // to AI steering so the kart keeps driving. Each existing effect is told the
                    // game is over before the fireworks effect is added.
                    g_nRaceState = raceState.Over;
                    m_pAchivement.OnGameOver();
                    onGameOver();
                    closeAudioSource();
                    m_pSteer = new AISteerCtrl();
                    for (int nSeek = 0, nSize = m_pEffects.Length; nSeek < nSize; ++nSeek) {
                        var pEff = m_pEffects[nSeek];
                        if (pEff == null) {
                            continue;
                        }
                        pEff.RunCommand(KartEffects.EffCmd.GameOver, 0, null);
                    }
                    //利用特效来控制运动
                    putEffect(nEffect_GameOverFireworks, null, null);
                    break;
                }
            case objCmd.Cmd_OnRaceStart: {
                    g_nRaceState = raceState.Start;
                    SoundSet(2);
                    break;
                }
            case objCmd.Cmd_ContactAdjSpeed: {
                    // Scales forward speed by dt.f1 and caps the result at 155 (for example, 100 ×
                    // 1.8 gives 155); there is no lower bound.
                    m_velocity.z *= dt.f1;

                    if (m_velocity.z > 155) {
                        m_velocity.z = 155;
                    }
                    break;
                }
            case objCmd.Cmd_SetCtrlMod: {
                    float fSteerControl = LevelEnsure._userCarData.GetTotalSteerControl();
                    float fDirftQuetiety = LevelEnsure._userCarData.GetTotalDriftQuotiety();
                    // dt.f1 equal to 2 selects gravity steering, and any other value selects
                    // button steering; in both modes slot 0 gets the normal angle and slot 1 the
                    // drift angle.
                    if (dt.f1 == 2f) {
                        float fGravityAngle, fGravityDriftAngle;
                        LevelEnsure._userCarData.getGravityAngle(out fGravityAngle, out fGravityDriftAngle);
                        m_pSteer = new GravitySteerCtrl();
                        m_pSteerArg[0].SetGravityNormal(transform, this, fGravityAngle, fSteerControl);
                        m_pSteerArg[1].SetGravityDrift(transform, this, fGravityDriftAngle, fDirftQuetiety);
                    } else {
                        float fButtonAngle, fButtonDriftAngle;
                        LevelEnsure._userCarData.getButtonAngle(out fButtonAngle, out fButtonDriftAngle);
                        m_pSteer = new ButtonSteerCtrl();
                        m_pSteerArg[0].SetButtonNormal(transform, this, fButtonAngle, fSteerControl);
                        m_pSteerArg[1].SetButtonDrift(transform, this, fButtonDriftAngle, fDirftQuetiety);
                    }
                    break;
                }
            case objCmd.Cmd_UpdateAudioCfg: {
                    SoundSet(0);
                    break;
                }
            case objCmd.Cmd_OnEnable: {
                    // A positive value unmutes the engine through SoundSet(1); zero or a negative
                    // value mutes everything.
                    if (dt.f1 > 0.0f) {
                        SoundSet(1);
                    } else {
                        closeAudioSource();
                    }
                    break;
                }
            case objCmd.Cmd_CrossCheckPt: {
                    AudioSource.PlayClipAtPoint(CameraController.g_pMainCamera.propAudio[1], transform.position, volume);
                    GameObject crossEffect = Instantiate(passCheckPoint) as GameObject;
                    crossEffect.transform.parent = effectObj.transform;
                    crossEffect.transform.localPosition = Vector3.zero;
                    crossEffect.transform.localEulerAngles = Vector3.zero;
                    Destroy(crossEffect, 0.5f);
                    break;
                }
            case objCmd.Cmd_PlayerCloseEnd: {
                    break;
                }
            case objCmd.Cmd_BonusPoint: {
                    bonusPoint(dt.f1);
                    break;
                }
            case objCmd.Cmd_BonusTime: {
                    bonusTime(dt.f1);
                    break;
                }
            case objCmd.Cmd_IncDiamond: {
                    m_pAchivement.increaseDiamond(dt.f1);
                    break;
                }
            case objCmd.Cmd_RaceItemVAD: {
                    // Later coin pickups use this other coin animation prefab.
                    coinAnimation = Resources.Load("GameInProp/CoinAnimation") as GameObject;
                    break;
                }
        }
        return 0;
    }
    protected void bonusPoint(float fPoint) {
        // Bonus points count only while racing.
        if (g_nRaceState == KartController.raceState.Start) {
            m_pAchivement.increaseBonus(fPoint);
        }
    }
    protected void bonusTime(float fTime) {
        // Bonus time is passed on to the road's event handler, and only while racing.
        if (g_nRaceState == KartController.raceState.Start) {
            cmdData pBonusTime = new cmdData(fTime);
            RoadInfo.g_currentRoad.GetGmEvtHandler().RunCommand(objCmd.Cmd_BonusTime, ref pBonusTime);
        }
    }
    #endregion

    public void closeAudioSource() {
        // Mutes every source and sets volume to 0, so one-shot clips are silent as well; SoundSet
        // undoes this.
        driftSound.mute = true;
        sprintSound.mute = true;
        boostSound.mute = true;
        volume = 0f;
        if (CameraController.g_pMainCamera != null) {
            CameraController.g_pMainCamera.StopBackGroundSound();
        }
    }

    #region init methods
    protected	void	initKartArg(string carName, float fMxSpeed, float[] fAcclSpeed, float fNitroMxSpeed, float fSkidReduceTurnMax, float fNitroMxCapacity, float fDirftNitroAccl, float fNitroReducePerUpdate, float steerControl, float maxHealth, float dameHealth) {
        // Converts the car totals. Accelerations are copied and scaled by 0.04 (50 becomes 2),
        // leaving the car data's own array untouched. Max speed is multiplied by g_fBaseSpeed.
        // Nitro consumption and production are multiplied by 40 (0.5 becomes 20 per second of
        // scaled time), and the damage ratio is multiplied by 10 (0.3 becomes 3).
        fSkidReduceTurnMax *= 1.2f;
        m_fDmgHp = dameHealth * 10;				//玩家碰撞扣除血量

        m_pfAcceleration = fAcclSpeed.Clone() as float[];
        for (int ii = 0; ii < m_pfAcceleration.Length; ++ii) {
            m_pfAcceleration[ii] *= 0.04f;
        }
        m_fMaxSpeed = fMxSpeed * g_fBaseSpeed;
        m_nitroData.InitAsNormal(fNitroMxCapacity, fNitroReducePerUpdate * 40, fDirftNitroAccl * 40, fNitroMxSpeed);
    }

    #endregion

    #region private class definitions
    /// <summary>
    /// A nitro amount kept between 0 and capacity by clamping. It is filled at the production rate
    /// and drained at the consumption rate per second of scaled time, and m_fNitroAddSpeed is the
    /// force returned to updateNitroForce while it is active.
    /// </summary>
    protected class NitroData {
        public float m_fCurrentNitro;
        public float m_fNitroCapacity;
        public float m_fNitroConsumption;
        public float m_fNitroProduction;
        public float m_fNitroAddSpeed;
        public NitroData() {
        }
        public void initZero() {
            // Resets every field to zero.
            m_fCurrentNitro = 0f;
            m_fNitroCapacity = 0f;
            m_fNitroConsumption = 0f;
            m_fNitroProduction = 0f;
            m_fNitroAddSpeed = 0f;

        }

        /// <summary>
        /// The tank starts full at fDuration and drains at 1 per second of scaled time, so it lasts
        /// fDuration seconds. The force is multiplied by 22.5, so a force of 0 gives a boost that
        /// adds no speed.
        /// </summary>
        public void InitAsSuperBoost(float fDuration, float fForce) {
            m_fCurrentNitro = fDuration;
            m_fNitroCapacity = m_fCurrentNitro;
            m_fNitroConsumption = 1f;
            m_fNitroProduction = 0f;

            m_fNitroAddSpeed = fForce * 22.5f;
        }
        public void InitAsNormal(float fCapacity, float fConsumption, float fProduction, float fAddSpeed) {
            // Starts empty; the added speed is fAddSpeed multiplied by 22.5.
            m_fCurrentNitro = 0f;
            m_fNitroCapacity = fCapacity;
            m_fNitroConsumption = fConsumption;
            m_fNitroProduction = fProduction;

            m_fNitroAddSpeed = fAddSpeed * 22.5f;
        }
        public bool HasNitro() {
            // Any positive amount counts as having nitro.
            return m_fCurrentNitro > 0f;
        }
        public void SetNitroCapacity(float fCapacity) {
            // Setting a capacity below the current amount does not clamp it here; clamping happens
            // on the next accumulate or increase.
            m_fNitroCapacity = fCapacity;
        }
        public void AccumulateNitro(float fDelta) {
            // With a production of 20, fDelta of 0.02 and timeScale 1, the tank gains 0.4, capped
            // at capacity.
            m_fCurrentNitro += m_fNitroProduction * Time.timeScale * fDelta;
            if (m_fCurrentNitro > m_fNitroCapacity) {
                m_fCurrentNitro = m_fNitroCapacity;
            }
        }
        public bool ConsumptNitro(float fDelta) {
            // Returns false once the amount would go below zero, and then resets it to 0; landing
            // exactly on 0 returns true.
            m_fCurrentNitro -= m_fNitroConsumption * Time.timeScale * fDelta;
            if (m_fCurrentNitro < 0f) {
                m_fCurrentNitro = 0f;
                return false;
            }
            return true;
        }
        public void IncNitro(float fNitro) {
            // fNitro is a fraction of capacity: 0.5 on a capacity of 120 adds 60, capped at
            // capacity.
            m_fCurrentNitro += m_fNitroCapacity * fNitro;
            if (m_fCurrentNitro > m_fNitroCapacity) {
                m_fCurrentNitro = m_fNitroCapacity;
            }
        }
        public float GetNitroCnt() {
            // Fill fraction from 0 to 1.
            return m_fCurrentNitro / m_fNitroCapacity;
        }
    }
    #endregion
}
