/*
 * Runs the in-race HUD for the Player-tagged car. Start spawns the timer and boost prefabs, caches
 * the car's Rigidbody, light trails and four wheel colliders, and hides the end panel.
 * Acceleration starts a one-second boost that raises angular drag. During the boost, UpdateCamera
 * pushes the car forward and widens the camera view; StopAcceleration then restores the drag and
 * narrows the view again. FixedUpdate counts race ticks into StrTime while isTimeRun is set.
 * Update shows the pause or end-of-race panel, a boost countdown, and an FPS label refreshed about
 * once a second. instance is null until Start runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
public class MainScreenUI : MonoBehaviour
{
    public Text AccelerationTimeText;
    public GameObject accelerationSprite;
    public GameObject accelerationTimeSprite;
    public GameObject light_Left, light_Right;
    public bool isRemoveLight = false;
    private bool isAcceleration = false;
    private Rigidbody m_Rigidbody;
    private float angularDrag;

    /****************Finish UI********************/
    public Text wrongWayWarnLabel;
    public RawImage lapNum;
    public RawImage SetLapNum;
    private Text useTimeLabel;
    /****************Finish UI********************/
    public static MainScreenUI instance = null;

    /*********************timer********************/
    public bool isGameOver = false;
    public bool isButtonReturn = false;

    public bool isTimeRun = false;
    private long ticks = 0;
    private long mFrameCount = 0;
    private long mLastFrameTime = 0;
    private static long mLastFps;
    public Text fpsText_1;
    /*********************timer********************/
    /*********************GameOver********************/
    public GameObject gameOverSprite;
    public Text gameOverSprite_averageSpeed;
    public Text gameOverSprite_UsedTime;
    public Text gameOverSprite_Title;
    private GameObject gameOverSprite_Continue;
    private GameObject gameOverSprite_Again;
    /*********************GameOver********************/

    public Text CoinText;
    string StrTime;
    public GameObject RunTimeObj;
    GameObject runTimeObjClone;
    public GameObject AcceleObject;
    GameObject acceleObjClone;

    /**************Camera Visible Range*******************/
    public Camera mainCamera;
    public bool isCameraView = false;
    public float tt_time = 0;
    /**************Camera Visible Range*******************/
    /**************Drift*******************/
    public bool isDrift = false;
    public Button driftButton;
    public Text driftDistance;
    public Vector3 playerRotate;
    /**************Drift*******************/
    float lastAccelerationTime = 0f;
    /// <summary>
    /// Start fills this from child 17 of the player object, whose first four children must carry
    /// WheelCollider components.
    /// </summary>
    [SerializeField]
    private WheelCollider[] m_WheelColliders = new WheelCollider[4];
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
	{
       
		GameObject timeInstantiate = Resources.Load("GameIn/TimeObjectPrefab") as GameObject;
		runTimeObjClone = Instantiate(timeInstantiate);
		runTimeObjClone.transform.parent = RunTimeObj.transform;
		runTimeObjClone.transform.localPosition = Vector3.zero;
        runTimeObjClone.transform.localScale = Vector3.one;


        GameObject acceleObjInstantiate = Resources.Load("GameIn/AcceleObjPrefab") as GameObject;
        acceleObjClone = Instantiate(acceleObjInstantiate);
        acceleObjClone.transform.parent = AcceleObject.transform;
        acceleObjClone.transform.localPosition = Vector3.zero;
        acceleObjClone.transform.localScale = Vector3.one;


        instance = this;
        m_Rigidbody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
		angularDrag = m_Rigidbody.angularDrag;
		light_Left = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("Light_Left").gameObject;
		light_Right = GameObject.FindGameObjectWithTag ("Player").transform.FindChild ("Light_Right").gameObject;

        for (int i = 0; i < m_WheelColliders.Length; i++)
        {
            // Child index 17 is fixed, and GetChild throws if the player object has fewer
            // children.
            m_WheelColliders[i] = GameObject.FindGameObjectWithTag("Player").transform.GetChild(17).GetChild(i).GetComponent<WheelCollider>();
        }

        isGameOver = false;
        isButtonReturn = false;
        isDrift = false;

        // The again and continue buttons are taken by child index 2 and 3, so reordering
        // gameOverSprite's children changes which is which.
        gameOverSprite_Again = gameOverSprite.transform.GetChild(2).gameObject;
        gameOverSprite_Continue = gameOverSprite.transform.GetChild(3).gameObject;
        gameOverSprite.SetActive(false);
	}

	public void Acceleration()
	{
		if (GameObject.FindGameObjectWithTag("Player").activeSelf) {
            bool isButtonGround=false;
            // Grounding is checked on wheels 0 and 2 only. The drag change and camera boost start
            // only below speed 60 while one of them touches ground: speed 45 on the ground
            // qualifies, speed 70 does not.
            isButtonGround = m_WheelColliders[0].isGrounded || m_WheelColliders[2].isGrounded;
			if (m_Rigidbody.velocity.magnitude < 60&&isButtonGround) {
				Vector3 playerrotation =  m_Rigidbody.velocity;
				m_Rigidbody.angularDrag = 15f;
                isCameraView = true;
                tt_time = Time.time;
            }
			// The light trails switch on above speed 15, whether grounded or not.
			if(m_Rigidbody.velocity.magnitude>15){	
				light_Left.SetActive(true);
				light_Right.SetActive(true);
			}
			isRemoveLight = false;
			// Set three seconds ahead, so Update shows lastAccelerationTime - now - 1, falling
			// from about 2 toward 1 before StopAcceleration clears the text after one second.
			lastAccelerationTime = Time.time + 3f;
			isAcceleration = true;
			accelerationSprite.SetActive (isRemoveLight);
			accelerationTimeSprite.SetActive (!isRemoveLight);
			// Each call starts its own coroutine, so a second press within a second still has the
			// first coroutine end the boost one second after the first press.
			StartCoroutine (StopAcceleration());
		}
	}

	IEnumerator StopAcceleration(){
		yield return new WaitForSeconds (1);
		isRemoveLight = true;
		isAcceleration = false;
		AccelerationTimeText.text = string.Empty;
		// Restores the angular drag saved in Start, undoing the 15 set by Acceleration.
		m_Rigidbody.angularDrag = angularDrag;
		accelerationSprite.SetActive (isRemoveLight);
		accelerationTimeSprite.SetActive (!isRemoveLight);
        isCameraView = false;
        // Resetting tt_time makes UpdateCamera's narrowing lerp run from 50 back to 40 over the
        // next half second.
        tt_time = Time.time;
	}

	void FixedUpdate(){
        if (isTimeRun) {
            ticks++;
            // One tick per physics step. The last three groups are 6000, 100 and 1 ticks wide, and
            // mins is left out of the string. For example, 6150 ticks gives secs 1, msecs 1,
            // hmsecs 50, shown as "01:01:50".
            long mins = ticks / 360000;
            long secs = (ticks - (mins * 360000)) / 6000;
            long msecs = (ticks - (mins * 360000) - (secs * 6000)) / 100;
            long hmsecs = ticks - (mins * 360000) - (secs * 6000) - (msecs * 100);
            StrTime = string.Format("{0:00}:{1:00}:{2:00}", secs, msecs, hmsecs);
        }
	}

    void UpdateCamera(bool _isCameraView,float _tt_time) {
        if (_isCameraView)
        {
            // Force fades from 30000 to 10000 over the first second after tt_time and is added
            // every frame while the boost is on. The view widens from 40 to 50 over the first half
            // second; Lerp clamps t, so both values then hold.
            float speed = Mathf.Lerp(30000, 10000, Time.time - _tt_time);
            m_Rigidbody.AddForce(m_Rigidbody.transform.forward * speed);
            mainCamera.fieldOfView = Mathf.Lerp(40, 50, (Time.time - _tt_time)*2
                );
        }
        if (!_isCameraView && mainCamera.fieldOfView > 40) {
            mainCamera.fieldOfView = Mathf.Lerp(50, 40, (Time.time - _tt_time)*2);
        }
    }
	// Update is called once per frame
	void Update()
    {
        UpdateCamera(isCameraView, tt_time);

        // After StopAcceleration sets isRemoveLight, moveAllMesh is called on both trails and the
        // lights are switched off; checking the left light's activeSelf makes this run once per
        // boost.
        if (light_Left.activeSelf && instance.isRemoveLight) {
			light_Right.GetComponent<rcRtmTrail>().moveAllMesh();
			light_Left.GetComponent<rcRtmTrail>().moveAllMesh();
			light_Left.SetActive(false);
			light_Right.SetActive(false);
		}
		if(isAcceleration && lastAccelerationTime>Time.time){
			AccelerationTimeText.text = string.Format("{0:0}", lastAccelerationTime - Time.time-1);
		}
        // While isGameOver stays true this runs every frame, rewriting the title and time text.
        // The random average speed is drawn only once, because isButtonReturn is cleared right
        // after.
        if ( Input.GetKeyDown(KeyCode.Escape)||isGameOver)
        {
            gameOverSprite.SetActive(true);
            if (isGameOver)
            {
                if (isButtonReturn) {
                    // The int overload returns 150 to 249, so the shown average speed is a random
                    // value, not a measured one.
                    float averageSpeed = UnityEngine.Random.Range(150, 250);
                    StringBuilder averageSpeedStringBuilder = new StringBuilder(averageSpeed.ToString());
                    averageSpeedStringBuilder.Insert(0, "平均时速:");
                    averageSpeedStringBuilder.Append("km/h");
                    gameOverSprite_averageSpeed.text = averageSpeedStringBuilder.ToString();
                    isButtonReturn = false;
                }
               

                gameOverSprite_Again.SetActive(true);
                gameOverSprite_Continue.SetActive(false);
                gameOverSprite_Title.text = "本 局 结 束";
                StringBuilder timeStringBuilder = new StringBuilder(StrTime);
                timeStringBuilder.Insert(0, "用时:");
                gameOverSprite_UsedTime.text = timeStringBuilder.ToString();
                isTimeRun = false;
            }
            else
            {
                // Escape before the race ends pauses play by zeroing timeScale; ContinueGame sets
                // it back to 1 and restarts the timer.
                Time.timeScale = 0;
                gameOverSprite_Again.SetActive(false);
                gameOverSprite_Continue.SetActive(true);
                gameOverSprite_averageSpeed.text = string.Empty;
                gameOverSprite_Title.text = "是 否 继 续";
                gameOverSprite_UsedTime.text = string.Empty;
                isTimeRun = false;
            }
        }


        // Counts frames against wall-clock time, where one millisecond is 10000 DateTime ticks.
        // Once 1000 ms have passed, the count is divided by the elapsed seconds and truncated: 61
        // frames over 1017 ms gives 59.
        mFrameCount++;
        long currFrameTicks = System.DateTime.Now.Ticks;
        long currMillis = currFrameTicks / 10000;
        // Only the first frame seeds the start time; later frames measure from the last reset.
        if (mLastFrameTime == 0)
        {
            mLastFrameTime = System.DateTime.Now.Ticks / 10000;
        }

        if (currMillis - mLastFrameTime >= 1000)
        {
            long fps = (long)(mFrameCount * 1.0f / ((currMillis - mLastFrameTime) / 1000f));
            mLastFps = fps;
            mFrameCount = 0;
            mLastFrameTime = currMillis;
            StringBuilder fpsStringBuilder = new StringBuilder(mLastFps.ToString());
            fpsStringBuilder.Insert(0, "FPS:");
            fpsText_1.text = fpsStringBuilder.ToString();
        }
    }

    public void ContinueGame()
    {
        Time.timeScale = 1;
        isTimeRun = true;
        gameOverSprite.SetActive(false);
    }
    public void BackToMainScreen()
    {
        // Loads MainScreen directly, without the LoadingUIRoot prefab the other screens use.
        Application.LoadLevel("MainScreen");
    }

    public void DriftButtonEvent() {
        isDrift = true;
    }
}
