/*
 * Drives the main race camera through four modes, chosen each LateUpdate in priority order: a
 * short pull-back after a sprint collision, a two-leg sweep around the car when the game ends,
 * chase following once the countdown is over, and otherwise the three-stage start countdown. Each
 * mode reads the car's pose through getPlayerTransfrom. Most modes add sprintCameraMoveVector,
 * which sprintCameraMove refreshes first every frame from the sprint and drift flags that callers
 * toggle. The countdown lowers m_nPosInitFlg from 3 to -1, and that flag turning negative hands
 * control to follow mode. Slow-motion effects write Time.timeScale directly and set it back to 1
 * when they finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Car footprint in world units. Halving both gives a front corner at (±1.1, 0, 2.19) in the
    /// car's local space, which the countdown and game-over placement use.
    /// </summary>
    public const float _car_Width = 2.2f;

    public const float _car_Length = 4.38f;

    /// <summary>
    /// Game-over sweep state: -1 not started, 0 first leg toward one front corner, 1 second leg
    /// across to the other corner, -2 holding beside the car after GameInUI.GameOver has been
    /// called.
    /// </summary>
    private int isWinGameOver = -1;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live instance only while this
    /// component exists. Start also reactivates its GameObject through it.
    /// </summary>
    public static CameraController g_pMainCamera;

    /// <summary>
    /// Countdown objects by tick: index 0 for 3, 1 for 2, 2 for 1 and 3 for the start signal, so at
    /// least four are needed. Start replaces index 0 with a child found in the UI hierarchy, and
    /// the parent of index 3 carries the BoxCollider toggled during the countdown.
    /// </summary>
    public GameObject[] startCameraNum;

    /// <summary>
    /// Index 2 plays on every countdown tick, index 0 on ticks 2 and 1, and index 1 on the start
    /// tick, so at least three clips are needed.
    /// </summary>
    public AudioClip[] startAudio;

    public AudioClip[] propAudio;


    /// <summary>
    /// Falls from 3 at 0.8 per scaled second, so each countdown stage lasts 1.25 seconds and the
    /// sequence ends after 3.75 seconds, once the value drops below 0.
    /// </summary>
    protected float fCountdown = 3f;

    /// <summary>
    /// Countdown keyframes, all world positions filled by resetCountDownCameraPos: stage 3 runs
    /// from 3Pos to End3Pos, stage 2 from 2Pos to End2Pos, and stage 1 arcs from 1Pos to End1Pos.
    /// </summary>
    protected Vector3 m_countDown3Pos;

    private Vector3 m_countDownEnd3Pos;

    protected Vector3 m_countDown2Pos;

    private Vector3 m_countDownEnd2Pos;

    protected Vector3 m_countDown1Pos;

    private Vector3 m_countDownEnd1Pos;

    /// <summary>
    /// Needs at least two clips, because Start picks index 0 or 1 at random.
    /// </summary>
    public AudioClip[] BgGameInAudioClip;

    /// <summary>
    /// Countdown progress flag. It starts at 3 and is decremented after each tick fires, so each
    /// tick runs once; a negative value marks the countdown as over for isCountTimeOver and
    /// LateUpdate.
    /// </summary>
    public int m_nPosInitFlg = 3;

    /// <summary>
    /// Time scale reached at the end of the first game-over leg. The second leg eases from this
    /// value back to 1.
    /// </summary>
    private float lastTimeScale = 1f;

    /// <summary>
    /// Kept from setGameOverCameraMoveInit until the sweep ends, then passed to GameInUI.GameOver
    /// together with _gameOverState.
    /// </summary>
    private GameEndData _myData;

    private bool _gameOverState;

    private GameInUI gameInUI;

    private Vector3 playerPoisition;

    private const float CAMERAFIELDOFVIEW_GAMEOVER = 75f;

    private const float CAMERAFIELDOFVIEW_NORMAL = 75f;

    [HideInInspector]
    public bool isGameOver;

    /// <summary>
    /// Scaled time at which the current game-over state began. Each leg's progress is the number of
    /// seconds elapsed since then.
    /// </summary>
    private float winGameOverCameraBeginMoveTime;

    private Vector3 winGameOverCameraMoveToPosition;

    /// <summary>
    /// Front-corner positions relative to the car, rotated by its full rotation but without its
    /// world position. They are recomputed on every game-over frame.
    /// </summary>
    private Vector3 _leftPosition;

    private Vector3 _rightPosition;

    /// <summary>
    /// Chosen once per game over. True sends the first leg to the left corner and the second leg to
    /// the right corner.
    /// </summary>
    private bool isMoveToLeft;

    /// <summary>
    /// Camera roll in degrees. SetZRotation smooths it, and it is applied on top of the final
    /// rotation each LateUpdate.
    /// </summary>
    protected float m_fRotZ;

    private ShopData packageData;

    /// <summary>
    /// Sprint-collision sweep state: -1 idle, 0 pulling back, 1 returning. Any value other than -1
    /// takes priority over every other camera mode in LateUpdate.
    /// </summary>
    private int _collisionState = -1;

    private Vector3 _collisionCarPoint;

    private float _collisionCamaraMoveTime;

    private float _collisionTimeSacle = 0.2f;

    private Vector3 _collisionOffSet;

    private Vector3 collisionPlayerPos;

    private Quaternion collisionPlayerRot;

    private bool isnewGuide;

    /// <summary>
    /// Scales Time.deltaTime into the yaw-follow blend factor. At 60 frames per second, 4.2 gives
    /// about 0.07, so the camera closes roughly 7% of its yaw gap to the car each frame.
    /// </summary>
    protected float damping = 4.2f;

    private float time;

    /// <summary>
    /// Sprint and drift transitions each ease over one scaled second from the value held when the
    /// state last toggled (the Begin fields) toward their target. Toggling mid-transition therefore
    /// continues smoothly from the current value.
    /// </summary>
    private float sprintBeginTime;

    private bool isSprint;

    private float sprintFarLength;

    private float sprintBeginFarLenth;

    private float driftBeginTime;

    private bool isDrift;

    private float driftFarLength;

    private float driftBeginFarLenth;

    private float lastSteerControllerState;

    private float lastSteerControllerTime;


    /// <summary>
    /// Only the x of the right drift offset keeps its initial value. Start copies offset into both
    /// drift offsets and then sets x to plus or minus rightDriftOffset.x, so the other values shown
    /// here are replaced.
    /// </summary>
    public Vector3 rightDriftOffset = new Vector3(0.07f, 1.2f, -2.3f);

    public Vector3 leftDriftOffset = new Vector3(-0.07f, 1.2f, -2.3f);

    public Vector3 forwardOffset = new Vector3(0, 0.7f, -2.26f);

    /// <summary>
    /// Live chase offset in the car's yaw frame. Follow mode blends it each frame toward
    /// FINALOFFSET or a drift offset, PullCamera scales it, and the game-over sweep overwrites it
    /// with a corner position.
    /// </summary>
    public Vector3 offset = new Vector3(0, 0.83f, -2f);

    /// <summary>
    /// Rest offset that follow mode returns to when not steering. Start copies offset into it
    /// before the countdown positions are computed from it.
    /// </summary>
    public Vector3 FINALOFFSET = new Vector3(0, 0.83f, -2f);

    /// <summary>
    /// Aim point in the car's yaw frame: 0.4 up and 0.9 ahead of the car's origin.
    /// </summary>
    public Vector3 lookAt = new Vector3(0, 0.4f, 0.9f);

    /// <summary>
    /// Distance the camera moves along the car's forward axis during the post-collision nudge in
    /// collisionCameraMove.
    /// </summary>
    private const float COLLISION_CAMERA_NEAR_CAR = 0.12f;

    /// <summary>
    /// Nudge state for collisionCameraMove: -1 idle, 0 moving. It is separate from _collisionState.
    /// </summary>
    private float collision_State = -1f;

    private float collisionCameraMoveLength;

    private float collisionCameraBeginMoveLength;

    private float collisionCameraEndMoveLength;

    private bool collision_moveForward = true;

    private float collision_Camera_MoveTime;

    private float sleepTime;

    /// <summary>
    /// Offsets added to the follow position: collisionMoveVector comes from the nudge, and
    /// sprintCameraMoveVector from sprint and drift. Both lie along the car's forward axis.
    /// </summary>
    private Vector3 collisionMoveVector = Vector3.zero;

    private Vector3 sprintCameraMoveVector = Vector3.zero;

    private const float SPRINTCAMERA_FARLENGTH = -0.5f;

    /// <summary>
    /// Current and starting field of view for the sprint blend between 75 and 85 degrees.
    /// </summary>
    private float currentSpritCameraFiledOfViewValue = 75f;

    private float beginSpritCameraFiledOfViewValue = 75f;

    private const float CAMERAFIELDOFVIEW_SPRIT = 85f;

    /// <summary>
    /// Shake frame counters. Setting one to 0 starts a ten-frame wobble in cameraFloowTarget; any
    /// value of 10 or more means no shake, so 100 is idle.
    /// </summary>
    protected int m_nShockYDelta = 100;

    protected int m_nShockXDelta = 100;

    /// <summary>
    /// Look target at the end of countdown stage 2. Stage 1 blends the aim from this point toward
    /// the normal look point.
    /// </summary>
    private Vector3 lastLookAt = Vector3.zero;

    /// <summary>
    /// Exponential smoothing toward 1.2 times the requested roll. From 0 with fZ = 10, the target
    /// is 12 and one call gives 0.18 × 12 = 2.16.
    /// </summary>
    public void SetZRotation(float fZ)
    {
        this.m_fRotZ = Mathf.Lerp(this.m_fRotZ, fZ * 1.2f, 0.18f);
    }

    /// <summary>
    /// Awake runs before Start, so other scripts' Start methods in the loaded scene can reach
    /// g_pMainCamera.
    /// </summary>
    private void Awake()
    {
        ToolsUtil.debugLog("@#$ CameraController Awake() begin");
        CameraController.g_pMainCamera = this;
        ToolsUtil.debugLog("@#$ CameraController Awake() end");
    }

    private void OnDestroy()
    {
        CameraController.g_pMainCamera = null;
    }

    // Use this for initialization
    void Start()
    {
        this.isGameOver = false;
        ToolsUtil.debugLog("@#$ CameraController Start() begin");
        // Random.Range with int arguments excludes the maximum, so idx is 0 or 1.
        int idx = UnityEngine.Random.Range(0, 2);
        AudioClip clip = BgGameInAudioClip[idx];
        // The background track plays on the AudioSource attached to the main camera.
        // PlayBackGroundSound decides from the Music preference whether it starts.
        Camera.main.GetComponent<AudioSource>().clip = clip;
        this.PlayBackGroundSound();

        // Must run before resetCountDownCameraPos below, which places the end of the countdown at
        // playerPos + yaw × FINALOFFSET.
        FINALOFFSET = offset;
        // The first object found with the BgMusic tag is destroyed when this camera starts.
        if (GameObject.FindGameObjectWithTag("BgMusic") != null)
        {
            GameObject bgObj = GameObject.FindGameObjectWithTag("BgMusic");
            Destroy(bgObj);
        }

        DateTime sWatch = System.DateTime.Now;

        // Replaces slot 0 with the first child of the Sprite node under GameInUI
        // Root/Container/GameInMainUI. Find returns null if that path is missing, and the
        // .transform access then throws.
        startCameraNum[0] = GameObject.Find(string.Concat(new string[]
			{
				"GameInUI Root","/",
				"Container",
				"/",
				"GameInMainUI",
				"/",
				"Sprite"
			})).transform.GetChild(0).gameObject;
        ToolsUtil.debugLog("@#$ CameraControl2.cs Start() ");
        isWinGameOver = -1;
        // Computes the first set of countdown positions. Stage 3 recomputes them on its first
        // frame.
        resetCountDownCameraPos();

        TimeSpan eSpan = DateTime.Now - sWatch;

        GameObject GameInMainUI = GameObject.Find(
            "GameInUI Root" + "/" +
            "Container" + "/" +
            "GameInMainUI");
        // gameInUI stays null if the UI node is absent, and countdown checks for that before using
        // it.
        if (GameInMainUI != null)
        {
            gameInUI = GameInMainUI.GetComponent<GameInUI>();
            gameInUI.checkControlMode();
        }

        // Example with the defaults: disToCenter is 0.07, so rightDriftOffset becomes (0.07, 0.83,
        // -2) and leftDriftOffset becomes (-0.07, 0.83, -2).
        float disToCenter = rightDriftOffset.x;
        rightDriftOffset = leftDriftOffset = offset;
        rightDriftOffset.x = disToCenter;
        leftDriftOffset.x = -disToCenter;
        g_pMainCamera.gameObject.SetActive(true);
    }

    public void StopBackGroundSound()
    {
        Camera.main.GetComponent<AudioSource>().Stop();
    }

    public void PlayBackGroundSound()
    {
        // A Music preference of 0, which is also the value when unset, plays the track; any other
        // value stops it.
        int playBackGroundSoundState = PlayerPrefs.GetInt("Music", 0);
        if (playBackGroundSoundState == 0)
        {
            Camera.main.GetComponent<AudioSource>().Play();
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().Stop();
        }
    }

    public void setGameOverCameraMoveInit(bool gameOverState, GameEndData myData)
    {
        // The -1 check makes only the first call per game over take effect, because the state
        // moves to 0 right away.
        if (isWinGameOver == -1)
        {
            this._gameOverState = gameOverState;
            this._myData = myData;
            this.isWinGameOver = 0;
            this.winGameOverCameraBeginMoveTime = Time.time;
            Quaternion playerRot;
            Vector3 playerPos;
            getPlayerTransfrom(out playerRot, out playerPos);
            Vector3 playerFore = playerRot * Vector3.forward;
            // Front corners relative to the car: half of (±2.2, 0, 4.38), rotated by the car, then
            // raised 1 and pushed 1 forward.
            this._leftPosition = playerRot * (new Vector3(-CameraController._car_Width, 0f, CameraController._car_Length) * 0.5f) + new Vector3(0f, 1, 0f) + playerFore;
            this._rightPosition = playerRot * (new Vector3(CameraController._car_Width, 0f, CameraController._car_Length) * 0.5f) + new Vector3(0f, 1, 0f) + playerFore;
            Vector3 everageLength = (_rightPosition - _leftPosition).normalized;
            this.isMoveToLeft = false;

            // Range(0, 9) yields 0 to 8, so only 6, 7 and 8 pick the left side, a one-in-three
            // chance.
            if (UnityEngine.Random.Range(0, 9) > 5)
            {
                this.isMoveToLeft = true;
                // The target sits 0.8 beyond the chosen corner along the left-to-right axis,
                // outside the car's width.
                this.winGameOverCameraMoveToPosition = _leftPosition - everageLength * 0.8f;
            }
            else
            {
                this.winGameOverCameraMoveToPosition = _rightPosition + everageLength * 0.8f;
            }
            // Scene-view debug lines only; they do not appear in the game view.
            Debug.DrawRay(playerPos + _leftPosition, _rightPosition - _leftPosition, Color.red, 1000f);
            Debug.DrawRay(playerPos + _rightPosition, _leftPosition - _rightPosition, Color.blue, 1000f);

            float playerEulerAngles = playerRot.eulerAngles.y;
            float targetAngle = playerEulerAngles;
            Quaternion playerFowardRot = Quaternion.Euler(0, targetAngle, 0);
            Vector3 lookatVct = playerPos + playerFowardRot * lookAt;
            // The sweep starts from m_countDownEnd1Pos, the world position computed for the end of
            // the countdown, aimed at the car's look point.
            this.transform.LookAt(lookatVct);
            this.transform.position = m_countDownEnd1Pos;
        }
    }

    private void setCameraFieldOfView(float fov)
    {
        Camera camera = Camera.main;
        if (camera != null)
        {
            camera.fieldOfView = fov;
        }
    }

    private void onGameOverCameraMove(float updataTime)
    {
        Quaternion playerRot;
        Vector3 playerPos;
        getPlayerTransfrom(out playerRot, out playerPos);
        Vector3 playerFore = playerRot * Vector3.forward * 0.5f;
        // Corners are recomputed every frame from the current car pose, at height 1.5 and 0.5
        // forward, so the sweep follows a moving car.
        this._leftPosition = playerRot * (new Vector3(-CameraController._car_Width, 0f, CameraController._car_Length) * 0.5f) + new Vector3(0f, 1.5f, 0f) + playerFore;
        this._rightPosition = playerRot * (new Vector3(CameraController._car_Width, 0f, CameraController._car_Length) * 0.5f) + new Vector3(0f, 1.5f, 0f) + playerFore;
        if (isWinGameOver == 0)
        {
            if (isMoveToLeft)
                this.winGameOverCameraMoveToPosition = _leftPosition;
            else
                this.winGameOverCameraMoveToPosition = _rightPosition;
            this.setCameraFieldOfView(75f);
            // Time.time is scaled, so while Time.timeScale falls from 1 to 0.3 this leg takes
            // longer than one real second. Mathf.Lerp clamps t at 1.
            float deltaTime = (Time.time - winGameOverCameraBeginMoveTime) * 1f;
            Time.timeScale = Mathf.Lerp(1f, 0.3f, deltaTime);
            // Vector3.Slerp arcs around the origin. Both ends are therefore shifted by a pivot
            // (the midpoint of offset and the corner, moved 0.5 along world -X), and the pivot is
            // added back, so the camera swings around that point.
            Vector3 cameraAround = (offset + winGameOverCameraMoveToPosition) * 0.5f;
            cameraAround -= new Vector3(0.5f, 0, 0);
            Quaternion angles = Quaternion.Euler(0, playerRot.eulerAngles.y, 0);
            Vector3 oldPositon = angles * offset;

            this.transform.position = Vector3.Slerp(oldPositon - cameraAround,
                this.winGameOverCameraMoveToPosition - cameraAround, deltaTime) + playerPos + this.sprintCameraMoveVector;
            this.transform.position += cameraAround;
            // At the end of the leg, offset holds the reached corner so the second leg starts
            // there, and the target switches to the other corner.
            if (deltaTime >= 1f)
            {
                this.isWinGameOver = 1;
                this.winGameOverCameraBeginMoveTime = Time.time;
                offset = this.winGameOverCameraMoveToPosition;
                if (isMoveToLeft)
                    this.winGameOverCameraMoveToPosition = _rightPosition;
                else
                    this.winGameOverCameraMoveToPosition = _leftPosition;
                lastTimeScale = Time.timeScale;

            }
        }
        else if (isWinGameOver == 1)
        {
            if (isMoveToLeft)
                this.winGameOverCameraMoveToPosition = _rightPosition;
            else
                this.winGameOverCameraMoveToPosition = _leftPosition;
            float disTime = (Time.time - winGameOverCameraBeginMoveTime) * 1f;
            // Time scale eases back from lastTimeScale to 1 over one scaled second.
            Time.timeScale = Mathf.Lerp(lastTimeScale, 1, disTime);
            Vector3 cameraAround = (offset + winGameOverCameraMoveToPosition) * 0.5f;
            // Subtracting (0, 0, -0.5) moves this pivot 0.5 along world +Z.
            cameraAround -= new Vector3(0, 0, -0.5f);
            this.transform.position = Vector3.Slerp(offset - cameraAround,
                this.winGameOverCameraMoveToPosition - cameraAround, disTime) + playerPos + this.sprintCameraMoveVector;
            transform.position += cameraAround;
            if (disTime >= 1f)
            {
                this.setCameraFieldOfView(75f);
                this.isWinGameOver = -2;
                this.winGameOverCameraBeginMoveTime = Time.time;
                // Game over is reported to GameInUI once, as the state leaves 1.
                GameInUI.instance.GameOver(_gameOverState, _myData, RoadInfo.g_currentRoad.GetPlayerAchievement());
            }
        }
        else if (isWinGameOver == -2)
        {
            Vector3 backward;
            if (isMoveToLeft)
                backward = _rightPosition;
            else
                backward = _leftPosition;
            // After the report, the camera lerps from the last target to the current far corner.
            // After one scaled second it stays on that corner as the car moves.
            this.transform.position = Vector3.Lerp(this.winGameOverCameraMoveToPosition, backward, Time.time - this.winGameOverCameraBeginMoveTime) + playerPos;
        }
        // Every state aims 0.5 above the car's origin.
        transform.LookAt(playerPos + new Vector3(0, 0.5f, 0));
    }

    protected float getPlayerTransfrom(out Quaternion playerRot, out Vector3 playerPos)
    {
        IKartObj player = RoadInfo.g_currentRoad.GetPlayer();
        player.GetRealTransform(out playerRot, out playerPos);
        // Returns the current steering input along with the pose; callers that only need the pose
        // ignore it.
        return RacingUI.instance.nSteerValue;
    }

    /// <summary>
    /// Derives all positions in world space from the current car pose. The side of the car used for
    /// stages 2 and 1 is drawn at random on each call.
    /// </summary>
    private void resetCountDownCameraPos()
    {
        Quaternion playerRot;
        Vector3 playerPos;
        getPlayerTransfrom(out playerRot, out playerPos);
        Vector3 oldPosition = playerPos;

        Vector3 playerFore = playerRot * Vector3.forward;
        // World front-left and front-right corners of the car; everageLength is the unit axis from
        // the left corner to the right corner.
        Vector3 playerLeft = playerPos + playerRot * (new Vector3(-CameraController._car_Width, 0f, CameraController._car_Length) * 0.5f);
        Vector3 playerRight = playerPos + playerRot * (new Vector3(CameraController._car_Width, 0f, CameraController._car_Length) * 0.5f);
        Vector3 everageLength = (playerRight - playerLeft).normalized;
        Vector3 eulerAngles = this.transform.eulerAngles;
        float currentAngleY = eulerAngles.y;
        eulerAngles = playerRot.eulerAngles;
        float NextAngleY = eulerAngles.y;
        float targetAngle = NextAngleY;
        Quaternion playerFis = Quaternion.Euler(0, targetAngle, 0);
        // Where the chase camera will sit when follow mode takes over.
        Vector3 playerStartCameraFinalPostion = playerPos + playerFis * FINALOFFSET + this.sprintCameraMoveVector;

        // Values 6 to 8 out of 0 to 8 choose the left corner, a one-in-three chance.
        if (UnityEngine.Random.Range(0, 9) > 5)
        {
            m_countDown2Pos = playerLeft - everageLength * 0.8f;
        }
        else
        {
            m_countDown2Pos = playerRight + everageLength * 0.8f;
        }

        // Example in the car's frame: the corner is at forward 2.19, so stage 2 starts at forward
        // 2.79 and ends 2.8 back at about -0.01, level with the car's middle. Both ends take the
        // chase camera's height.
        m_countDown2Pos = m_countDown2Pos + playerFore * 0.6f;
        this.m_countDownEnd2Pos = m_countDown2Pos - playerFore * 2.8f;
        m_countDown2Pos.y = m_countDownEnd2Pos.y = playerStartCameraFinalPostion.y;

        // Stage 1 continues from where stage 2 ended and finishes at the chase position.
        m_countDown1Pos = m_countDownEnd2Pos;
        m_countDownEnd1Pos = playerStartCameraFinalPostion;
        // Stage 3 runs 10 units along the car's forward axis, from 10 behind the car to directly
        // over its origin, at height 1.5.
        m_countDown3Pos = oldPosition + new Vector3(0, 1.5f, 0) - 10 * playerFore;
        m_countDownEnd3Pos = m_countDown3Pos + 10 * playerFore;
    }

    /// <summary>
    /// Plays the tick sound, then shows the object for nCnt and hides the previous one. Ticks are
    /// expected in the order 3, 2, 1, 0.
    /// </summary>
    private void onTimeCountDown(int nCnt)
    {
        Quaternion playerRot;
        Vector3 playerPos;
        getPlayerTransfrom(out playerRot, out playerPos);
        float fSoundValue;
        // A Sound preference of 0, or unset, gives full volume; any other value plays the clips at
        // volume 0.
        int soundState = PlayerPrefs.GetInt("Sound", 0);
        if (soundState == 0)
        {
            fSoundValue = 1.0f;
        }
        else
        {
            fSoundValue = 0.0f;
        }
        AudioSource.PlayClipAtPoint(startAudio[2], this.transform.position, fSoundValue);
        switch (nCnt)
        {
            case 3:
                startCameraNum[0].SetActive(true);
                startCameraNum[1].SetActive(false);
                startCameraNum[2].SetActive(false);
                AudioSource.PlayClipAtPoint(SoundManager.time_readyClip, this.transform.position, fSoundValue); //"起步前3秒语音"
                // The collider on the start object's parent is enabled for the countdown and
                // disabled again on the start tick.
                startCameraNum[3].transform.parent.GetComponent<BoxCollider>().enabled = true;
                break;
            case 2:
                startCameraNum[1].SetActive(true);
                startCameraNum[0].SetActive(false);
                AudioSource.PlayClipAtPoint(startAudio[0], this.transform.position, fSoundValue);
                break;
            case 1:
                startCameraNum[2].SetActive(true);
                startCameraNum[1].SetActive(false);
                AudioSource.PlayClipAtPoint(startAudio[0], this.transform.position, fSoundValue);
                break;
            case 0:
                startCameraNum[3].SetActive(true);
                startCameraNum[2].SetActive(false);
                AudioSource.PlayClipAtPoint(startAudio[1], this.transform.position, fSoundValue);
                startCameraNum[3].transform.parent.GetComponent<BoxCollider>().enabled = false;
                this.transform.LookAt(playerPos);
                // The race starts here on tick 0, and the first-acceleration guide is triggered
                // right after.
                RoadInfo.g_currentRoad.StartRace();
                NewPlayerGuideFunc.FirstAccGuide();
                if (LevelEnsure.levelData.LevelType == (int) LevelEnsure.LevelType.Shouyu
                    && PlayerPrefs.GetInt("WorldChampion", 0) == 0)
                {
                    //世界冠军引导
                    NewPlayerGuideFunc.FirstWorldChampionGuide();
                }
                break;
            default:
                // Debug.Break pauses the editor on an unexpected tick value; it does nothing in a
                // player build.
                Debug.Break();
                break;
        }
    }

    /// <summary>
    /// Runs at the end of the countdown. From level id 4 upward, when the Package_BuJian preference
    /// is 0 and no guide view is showing, it looks up shop entry 14. If the user lacks one of the
    /// goods it checks, it calls GeneralUtil.GetBigPackage(14) once.
    /// </summary>
    private void Frame()
    {
        if (LevelEnsure.levelData.id >= 4)
        {
            if (PlayerPrefs.GetInt("Package_BuJian", 0) == 0)
            {
                if (!NewPlayerGuideFunc.isGuideViewShow())
                {
                    List<ShopData> shopDataList = ShopData.getAllShopDataList();
                    for (int i = 0; i < shopDataList.Count; i++)
                    {
                        if (shopDataList[i].id == 14)
                        {
                            packageData = shopDataList[i];
                            break;
                        }
                    }
                    // packageData stays null when no entry has id 14, and then nothing happens.
                    // Once found, the entry is kept on the field.
                    if (packageData != null)
                    {
                        // The loop stops at Length - 1, so the final goodsType entry is not
                        // checked.
                        for (int i = 0; i < (int) packageData.goodsType.Length - 1; i++)
                        {
                            ComponentData cData =
                                ComponentData.getUserHaveComponentById(packageData.goodsType[i]);
                            if (cData == null)
                            {
                                GeneralUtil.GetBigPackage(14);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the collision sweep only when none is running and the car is sprinting. It snapshots
    /// the collision point, the time and the car pose that onCollisionCameraMove uses.
    /// </summary>
    public void CollisionInit(Vector3 collisionPosition)
    {
        if (ToolsUtil.getAppid().Equals("9136"))
        {
            return;
        }
        if (_collisionState == -1 && isSprint)
        {
            this._collisionCarPoint = collisionPosition;
            _collisionCamaraMoveTime = Time.time;
            _collisionState = 0;

            Quaternion playerRot;
            Vector3 playerPos;
            getPlayerTransfrom(out playerRot, out playerPos);
            collisionPlayerPos = playerPos;
            collisionPlayerRot = playerRot;
            float angle = playerRot.eulerAngles.y;
            // Current chase-camera world position, using the follow-mode formula without the
            // collision nudge.
            Vector3 playerOffset = playerPos + playerRot * this.offset + this.sprintCameraMoveVector;
            Vector3 playerToCollision = playerOffset - collisionPosition;
            Vector3 playerToPlayerFix = playerPos - collisionPosition;
            Vector2 playerOffsetHOri = ToolsUtil.getProjectionPoint(new Vector2(playerPos.x, playerPos.z), new Vector2(this._collisionCarPoint.x, this._collisionCarPoint.z),
                new Vector2(playerOffset.x, playerOffset.z));
            Vector3 playerOffsetZerHeight = new Vector3(playerOffsetHOri.x, playerOffset.y, playerOffsetHOri.y);
            // 2 × P - C mirrors the camera position C through the point P, and subtracting
            // playerPos makes the result relative to the car.
            _collisionOffSet = 2 * playerOffsetZerHeight - playerOffset - playerPos;
            Debug.DrawLine(playerPos, collisionPosition, Color.green);
            Debug.DrawLine(playerOffset, collisionPosition, Color.yellow);
            Debug.DrawLine(playerOffset, playerOffsetZerHeight, Color.red);

            this.transform.LookAt(_collisionCarPoint);
        }
    }

    /// <summary>
    /// Both legs are timed on scaled time: the pull-back lasts 1/8 second and the return 1/10
    /// second. With Time.timeScale held at 0.2, they take about 0.625 and 0.5 real seconds.
    /// </summary>
    private void onCollisionCameraMove(float updateDeltaTime)
    {
        Quaternion playerRot;
        Vector3 playerPos;
        getPlayerTransfrom(out playerRot, out playerPos);
        float angle = playerRot.eulerAngles.y;
        Vector3 playerOffset = playerPos + playerRot * this.offset + this.sprintCameraMoveVector;
        // This is the car's backward axis: its forward axis times -1.
        Vector3 worldLeftVct = playerRot * Vector3.forward * -1f;

        Vector3 lookatVct = collisionPlayerPos + collisionPlayerRot * lookAt;

        if (this._collisionState == 0)
        {
            float timeDeltaTime = (Time.time - _collisionCamaraMoveTime) * 8f;
            Vector3 oldPositon = collisionPlayerRot * offset;

            Vector3 cameraAround = (oldPositon + _collisionOffSet) * 0.5f;
            cameraAround -= new Vector3(1f, 0, 0);
            // A Lerp between two equal values keeps the time scale at _collisionTimeSacle, 0.2,
            // for the whole leg.
            Time.timeScale = Mathf.Lerp(this._collisionTimeSacle, this._collisionTimeSacle, timeDeltaTime);
            // The camera slides up to 2 units behind its normal chase position while tracking the
            // car as it moves.
            this.transform.position = Vector3.Lerp(Vector3.zero,
                worldLeftVct * 2f, timeDeltaTime) + playerOffset;
            // With t fixed at 0, the Lerp yields the car's normal look point, so the camera keeps
            // aiming at the car rather than at the collision point.
            this.transform.LookAt(Vector3.Lerp(playerPos + playerRot * lookAt, this._collisionCarPoint, 0f));
            if (timeDeltaTime >= 1f)
            {
                this._collisionState = 1;
                this._collisionCamaraMoveTime = Time.time;
                collisionPlayerPos = playerPos;
            }
        }
        else if (this._collisionState == 1)
        {
            float timeDeltaTime = (Time.time - _collisionCamaraMoveTime) * 10f;
            Vector3 oldPositon = playerRot * offset;

            Vector3 cameraAround = (oldPositon + _collisionOffSet) * 0.5f;
            cameraAround -= new Vector3(1f, 0, 0);
            this.transform.position = Vector3.Lerp(worldLeftVct * 2f, Vector3.zero,
                 timeDeltaTime) + playerOffset;

            // With t fixed at 1, this is again the car's normal look point.
            this.transform.LookAt(Vector3.Lerp(_collisionCarPoint, playerPos + playerRot * lookAt, 1));
            Time.timeScale = Mathf.Lerp(_collisionTimeSacle, _collisionTimeSacle, timeDeltaTime);
            if (timeDeltaTime >= 1f)
            {
                // Returning to -1 restores normal time and hands the camera back to the other
                // modes.
                Time.timeScale = 1;
                this._collisionState = -1;
                _collisionCamaraMoveTime = Time.time;
            }
        }
    }

    void LateUpdate()
    {
        // The camera is driven only while the dialog level equals Block_Level; otherwise it stays
        // where it was.
        if (GeneralUtil.dialog_Level != (int) NGUIDefine.DialogLevel.Block_Level)
        {
            return;
        }
        // Runs first so each mode below reads this frame's sprint and drift offset, and so
        // countdown or game over can override the field of view it sets.
        sprintCameraMove();
        // Priority: collision sweep, then game-over sweep, then follow once the countdown has
        // finished, otherwise the countdown.
        if (this._collisionState != -1)
        {
            onCollisionCameraMove(Time.deltaTime);
        }
        else if (isWinGameOver != -1)
        {
            onGameOverCameraMove(Time.deltaTime);
        }
        else if (m_nPosInitFlg < 0)
        {
            collisionCameraMove();
            cameraFloowTarget();
        }
        else
        {
            countdown(Time.deltaTime);
        }
        // Roll is applied last, after each mode has set its rotation with LookAt.
        this.transform.rotation *= Quaternion.Euler(0, 0, m_fRotZ);
    }

    public bool isCountTimeOver()
    {
        return this.m_nPosInitFlg < 0;
    }

    public void beginSprintMoveCamera()
    {
        // Begin and end both snapshot the current far length and field of view, so the next
        // one-second blend starts from the value in effect now.
        sprintBeginTime = Time.time;
        this.isSprint = true;
        this.sprintBeginFarLenth = this.sprintFarLength;
        this.beginSpritCameraFiledOfViewValue = this.currentSpritCameraFiledOfViewValue;
    }

    public bool IsSprint()
    {
        return isSprint;
    }

    public void endSprintMoveCamera()
    {
        sprintBeginTime = Time.time;
        this.isSprint = false;
        this.sprintBeginFarLenth = this.sprintFarLength;
        this.beginSpritCameraFiledOfViewValue = this.currentSpritCameraFiledOfViewValue;
    }

    public void beginDriftMoveCamera()
    {
        this.driftBeginTime = Time.time;
        this.isDrift = true;
        this.driftBeginFarLenth = this.driftFarLength;
    }

    public void endDriftMoveCamera()
    {
        this.driftBeginTime = Time.time;
        this.isDrift = false;
        this.driftBeginFarLenth = this.driftFarLength;
    }

    private void sprintCameraMove()
    {
        Quaternion playerRot;
        Vector3 playerPos;
        getPlayerTransfrom(out playerRot, out playerPos);
        Vector3 playerFore = playerRot * Vector3.forward;
        // t is elapsed scaled seconds, and Lerp clamps it at 1. Sprinting blends toward -0.5 along
        // the car's forward axis and 85 degrees of view, and otherwise toward 0 and 75.
        float deletaTime = (Time.time - sprintBeginTime) * 1f;
        if (this.isSprint)
        {
            sprintFarLength = Mathf.Lerp(sprintBeginFarLenth, -0.5F, deletaTime);
            this.currentSpritCameraFiledOfViewValue =
                Mathf.Lerp(this.beginSpritCameraFiledOfViewValue, CAMERAFIELDOFVIEW_SPRIT, deletaTime);
        }
        else
        {
            sprintFarLength = Mathf.Lerp(sprintBeginFarLenth, 0, deletaTime);
            this.currentSpritCameraFiledOfViewValue =
                Mathf.Lerp(this.beginSpritCameraFiledOfViewValue, CAMERAFIELDOFVIEW_NORMAL, deletaTime);
        }
        this.setCameraFieldOfView(this.currentSpritCameraFiledOfViewValue);
        this.sprintCameraMoveVector = sprintFarLength * playerFore;


        // Drifting adds up to -0.25 more, so sprint plus drift puts the camera 0.75 behind the
        // chase point.
        float deltaTimeByDrift = Time.time - driftBeginTime;
        if (this.isDrift)
        {
            driftFarLength = Mathf.Lerp(driftBeginFarLenth, -0.25F, deltaTimeByDrift);
        }
        else
        {
            driftFarLength = Mathf.Lerp(driftBeginFarLenth, 0, deltaTimeByDrift);
        }
        this.sprintCameraMoveVector += driftFarLength * playerFore;
    }

    /// <summary>
    /// Starts a ten-frame yaw wobble in follow mode.
    /// </summary>
    public void CamShockYOnce(){
        m_nShockYDelta = 0;
    }
    
    /// <summary>
    /// Starts a ten-frame pitch wobble and cancels any pending yaw wobble, since the pitch shake is
    /// checked first.
    /// </summary>
    public void CamShockXOnce(){
        m_nShockXDelta = 0;
        m_nShockYDelta = 100;
    }
    
    /// <summary>
    /// Multiplies each offset axis; for example, fz = 1.1 turns z -2 into -2.2. Follow mode then
    /// blends offset back toward its target by 16% a frame, so the pull fades out.
    /// </summary>
    public void PullCamera(float fx, float fy, float fz)
    {
        this.offset.x *= fx;
        this.offset.y *= fy;
        this.offset.z *= fz;
    }

    /// <summary>
    /// Chase mode: steering picks the offset target, and the camera's yaw eases toward the car's.
    /// The position is the car's origin plus the yaw-rotated offset plus the sprint and collision
    /// vectors.
    /// </summary>
    private void cameraFloowTarget()
    {
        Quaternion playerRot;
        Vector3 playerPos;

        float steerControllerState = getPlayerTransfrom(out playerRot, out playerPos);
        if (lastSteerControllerState < -0.001f && steerControllerState > -0.001f)
        {
        }

        // Steering values within ±0.001 count as straight. The fixed 16% per frame blend makes the
        // approach speed depend on frame rate.
        float lerpNum = 0.16f;
        if (steerControllerState < -0.001f)
        {
            offset = Vector3.Lerp(offset, leftDriftOffset, lerpNum);
        }
        else if (steerControllerState > 0.001f)
        {
            offset = Vector3.Lerp(offset, rightDriftOffset, lerpNum);
        }
        else
        {
            offset = Vector3.Lerp(offset, FINALOFFSET, lerpNum);
        }

        float currentAngle = transform.eulerAngles.y;
        float targetAngle = playerRot.eulerAngles.y;

        // LerpAngle takes the short way around 360 degrees, and the current yaw is read from the
        // camera's own rotation.
        float angle = Mathf.LerpAngle(currentAngle, targetAngle, Time.deltaTime * damping);
        Quaternion playerFowardRot = Quaternion.Euler(0, angle, 0);
        Vector3 lookatVct = playerPos + playerFowardRot * lookAt;
        if (this.isSprint)
        {
            // A tiny random vertical jitter of the aim point shakes the view while sprinting.
            lookatVct.y += (UnityEngine.Random.Range(-0.005f, 0.005f));
        }

        Vector3 trueOffset = playerPos + playerFowardRot * offset + this.sprintCameraMoveVector + this.collisionMoveVector;

        this.transform.position = trueOffset;
        this.transform.LookAt(lookatVct);
        // The counter runs from 1 to 10 with angle sin((0.4n - 2)π). For n = 1 this is sin(0.4π) ×
        // 1.25 ≈ 1.19 degrees of pitch, and n = 5 or 10 gives 0, so the shake oscillates and ends
        // level.
        if (m_nShockXDelta < 10f)
        {
            m_nShockXDelta++;
            transform.rotation *= Quaternion.Euler(Mathf.Sin((-2 + m_nShockXDelta * 0.4f) * Mathf.PI) * 1.25f, 0, m_fRotZ);
        }
        else if (m_nShockYDelta < 10f)
        {
            m_nShockYDelta++;
            transform.rotation *= Quaternion.Euler(0, Mathf.Sin((-2 + m_nShockYDelta * 0.4f) * Mathf.PI) * 0.5f, m_fRotZ);
        }
        else
        {
            this.transform.rotation *= Quaternion.Euler(0, 0, m_fRotZ);
        }
    }

    public void collisionCameraInit()
    {
        // Starts the nudge only when it is idle, more than 5 seconds after sleepTime, and while a
        // CollisionInit sweep is running. collisionCameraMove applies it once follow mode resumes.
        if (this.collision_State == -1f && Time.time - sleepTime > 5f && this._collisionState != -1)
        {
            this.collision_State = 0f;
            sleepTime = this.collision_Camera_MoveTime = Time.time;
            this.collisionCameraBeginMoveLength = 0;
            this.collisionCameraEndMoveLength = COLLISION_CAMERA_NEAR_CAR;
            this.collision_moveForward = true;
            sleepTime = 0f;
        }
    }

    private void collisionCameraMove()
    {
        // One nudge spends 0.1 scaled second moving toward COLLISION_CAMERA_NEAR_CAR along the
        // car's forward axis. It then swaps the ends and spends 0.1 second moving back to 0, after
        // which the state returns to -1.
        if (this.collision_State == 0f)
        {
            Quaternion playerRot;
            Vector3 playerPos;
            getPlayerTransfrom(out playerRot, out playerPos);
            Vector3 playerFore = playerRot * Vector3.forward;
            float deletaTime = (Time.time - this.collision_Camera_MoveTime) * 10f;
            this.collisionCameraMoveLength = Mathf.Lerp(this.collisionCameraBeginMoveLength,
                this.collisionCameraEndMoveLength, deletaTime);
            if (deletaTime >= 1f)
            {
                if (collision_moveForward)
                {
                    this.collision_moveForward = false;
                    this.collision_Camera_MoveTime = Time.time;
                    float changeData = this.collisionCameraBeginMoveLength;
                    this.collisionCameraBeginMoveLength = this.collisionCameraEndMoveLength;
                    this.collisionCameraEndMoveLength = changeData;
                }
                else
                {
                    this.collision_moveForward = true;
                    this.collision_Camera_MoveTime = Time.time;
                    float changeData = this.collisionCameraBeginMoveLength;
                    this.collisionCameraBeginMoveLength = 0f;
                    this.collisionCameraEndMoveLength = changeData * 0.8f;
                    if (this.collisionCameraEndMoveLength <= 0.005) {}
                    this.collision_State = -1f;
                    // Zeroing the length before the update below leaves collisionMoveVector at
                    // zero once the nudge ends.
                    this.collisionCameraMoveLength = 0;
                }
            }
            collisionMoveVector = collisionCameraMoveLength * playerFore;
        }
    }

    /// <summary>
    /// Drives the three countdown stages from fCountdown. In each stage, the first frame fires the
    /// tick through onTimeCountDown and decrements m_nPosInitFlg, and later frames move the camera.
    /// The return value is always true.
    /// </summary>
    bool countdown(float delta)
    {
        this.setCameraFieldOfView(75);
        Quaternion playerRot;
        Vector3 playerPos;
        getPlayerTransfrom(out playerRot, out playerPos);
        float NEAR_PLAYER = 0.6f;
        float MOVING_SPEED = 0.25f * delta;
        this.fCountdown -= delta * 0.8f;
        Vector3 playerFore = playerRot * Vector3.forward;
        Vector3 lookPos = playerPos + playerFore * 2f;


        if (fCountdown > 2f)//3 --> 2
        {
            // On stage 3's first frame, the camera jumps to m_countDown3Pos and the positions are
            // recomputed from the car's current pose, so the lerp below uses fresh values.
            if (this.m_nPosInitFlg > 2)
            {
                this.onTimeCountDown(this.m_nPosInitFlg);
                this.m_nPosInitFlg--;
                this.transform.position = m_countDown3Pos;
                this.transform.LookAt(m_countDownEnd3Pos);
                resetCountDownCameraPos();
            }
            else
            {
                // 3 - fCountdown runs from 0 to 1 across the stage; for example, fCountdown 2.5
                // puts the camera halfway.
                Vector3 disPos = Vector3.Lerp(m_countDown3Pos, m_countDownEnd3Pos, (3 - fCountdown));
                this.transform.position = disPos;
                this.transform.LookAt(m_countDownEnd3Pos);
            }
        }
        else if (fCountdown > 1f)//2 --> 1
        {
            if (m_nPosInitFlg > 1)
            {
                this.onTimeCountDown(this.m_nPosInitFlg);
                this.m_nPosInitFlg--;
                this.transform.position = m_countDown2Pos;
            }
            else
            {
                Vector3 disPos = Vector3.Lerp(m_countDown2Pos, m_countDownEnd2Pos, (2 - fCountdown));
                this.transform.position = disPos;
            }
            // The aim point comes from ToolsUtil.getProjectionPoint on the line from the car to 2
            // units ahead, using the camera's ground position, lifted to one unit above the car.
            // Stage 1 starts its aim from this point.
            Vector2 projectionPoint = ToolsUtil.getProjectionPoint(new Vector2(playerPos.x, playerPos.z),
                new Vector2(lookPos.x, lookPos.z),
                new Vector2(this.transform.position.x, this.transform.position.z));
            lastLookAt = new Vector3(projectionPoint.x, playerPos.y + 1, projectionPoint.y);
            this.transform.LookAt(lastLookAt);
        }
        else//1 --> 0
        {
            // time goes from 0 at fCountdown 1 to above 1 once fCountdown drops below 0.
            float time = 1 - fCountdown;
            setCameraFieldOfView(Mathf.Lerp(75, 75, time));
            if (m_nPosInitFlg > 0)
            {
                this.onTimeCountDown(this.m_nPosInitFlg);
                this.m_nPosInitFlg--;
            }
            float currentAngle = playerRot.eulerAngles.y;
            float targetAngle = currentAngle;
            Quaternion playerFis = Quaternion.Euler(0, targetAngle, 0);
            // End of the countdown: fires tick 0, drops m_nPosInitFlg to -1 so LateUpdate switches
            // to follow mode from the next frame, and restores the normal time scale.
            if (time > 1)
            {
                Vector3 cameraPostion = playerPos + playerFis * offset + this.sprintCameraMoveVector;
                this.onTimeCountDown(this.m_nPosInitFlg);
                this.m_nPosInitFlg--;
                // The level description is shown for every level type except Shouyu.
                if (gameInUI != null && LevelEnsure.levelData.LevelType != (int) LevelEnsure.LevelType.Shouyu)
                {
                    this.gameInUI.setPassLevelDescriptActive(true);
                    this.gameInUI.waitScendToCloseLevelLabel();
                }
                Time.timeScale = 1;
//                《关卡规则
                if (LevelEnsure.levelData.GameMode == (int) __PlayMode.RACING
                    && LevelEnsure.levelData.LevelType == (int) LevelEnsure.LevelType.Main
                    && LevelEnsure.levelData.LevelChapter == 2
                    && LevelEnsure.levelData.levelSmallNum == 0)
                {
                    NewPlayerGuideFunc.koGameModeGuide();
                }
                Frame();
            }

            float oldZ = -1.5f;
            Vector2 projectionPoint = ToolsUtil.getProjectionPoint(new Vector2(playerPos.x, playerPos.z),
                new Vector2(lookPos.x, lookPos.z),
                new Vector2(this.transform.position.x, this.transform.position.z));
            Vector3 lookAtPosition = playerPos + playerFis * lookAt;
            // Blends the aim from stage 2's last look point to the normal look point as time goes
            // from 0 to 1.
            lookAtPosition = Vector3.Lerp(lastLookAt, lookAtPosition, time);
            this.transform.LookAt(lookAtPosition);

            // Uses the same pivot method as the game-over sweep. The pivot is the midpoint of the
            // two ends moved 3 along world -Z, so the camera arcs toward the chase position
            // instead of moving in a straight line.
            Vector3 cameraAround = (m_countDown1Pos + m_countDownEnd1Pos) * 0.5f;
            float disToCar = 3;
            cameraAround -= new Vector3(0, 0, disToCar);
            this.transform.position = Vector3.Slerp(m_countDown1Pos - cameraAround, m_countDownEnd1Pos - cameraAround,
                time);
            this.transform.position += cameraAround;
            Debug.DrawLine(m_countDown1Pos, m_countDownEnd1Pos, Color.red);
            Debug.DrawLine(m_countDown1Pos - cameraAround, m_countDownEnd1Pos - cameraAround, Color.green);
        }
        return true;
    }
}
