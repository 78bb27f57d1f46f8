/*
 * Each of the four AIKartLogic classes drives the KartController it is given. Every UpdateDelta
 * does three things in turn: it pushes the kart sideways toward the current waypoint line, chooses
 * a speed cap (sometimes with a second speed value) for updateVelocity, and hands the velocity to
 * an AISteerCtrl to move and orient the model. All four constructors derive the same cap and
 * five-entry acceleration table from LevelEnsure level data and the player's car data. They differ
 * only in how the cap reacts to the rank-index gap to the player from
 * RoadInfo.g_currentRoad.GetPlayer(): AILogic1 keeps it fixed, AILogic2 and AILogic3 scale it, and
 * AILogic4 switches among three states.
 */
using UnityEngine;


/// <summary>
/// AI逻辑
/// </summary>
public class AILogic1 : AIKartLogic
{
    // ========== Fields ==========
    public KartController m_pAI;
    /// <summary>
    /// Single steering argument, bound in the constructor to this kart's transform and controller
    /// and passed to every MovePhy and UpdateMod call.
    /// </summary>
    protected SteerArg[] m_pSteerArg;
    protected SteerCtrl m_pSteerCtrl;
    /// <summary>
    /// Speed cap on the same 22.5 scale as m_fPlayerSpeed, so the two can be compared directly.
    /// </summary>
    protected float m_fMaxSpeed;
    /// <summary>
    /// Five acceleration values owned by this instance, built and scaled once in the constructor
    /// and passed to updateVelocity every frame.
    /// </summary>
    protected float[] m_pfAcceleration;
    protected int m_nRunnerFnType;
    protected float m_fPlayerSpeed;

    // ========== Constructor ==========
    public AILogic1(KartController pAI)
    {
        this.m_pAI = pAI;
        this.m_pSteerArg = new SteerArg[1];
        // Configured in place on the array element before the steering controller ever reads it.
        this.m_pSteerArg[0].SetArgAI(pAI.transform, pAI);
        this.m_pSteerCtrl = new AISteerCtrl();

        // The multiplier rises by 0.00125 per unit of competitiveForce and equals 3 times the
        // kart's correction at competitiveForce 1200. The correction table is indexed by
        // m_nKartIndex - 1, so kart indices are expected to start at 1.
        float speedQuotiety = ((LevelEnsure.levelData.competitiveForce * 0.25f - 300f) / 200f + 3f) * LevelEnsure.levelData.npcAcceCorrect[this.m_pAI.m_nKartIndex - 1];
        float[] acceleration = new float[]
        {
            0.92000f, 0.84000f, 0.760f, 0.6800f, 0.6000f
        };
        int i = 0;
        while (i < acceleration.Length)
        {
            acceleration[i] *= speedQuotiety;
            i++;
        }

        // At competitiveForce 3200 the Pow base is (2400 - 400) / 2000 = 1, giving 3.5 - 1.85 =
        // 1.65, or 37.125 after the 22.5 scale below. The base is non-negative only for
        // competitiveForce of at least about 533.3, and the 0.1 power flattens growth above that.
        float num2 = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400f) / 2000f, 0.1f) * 3.5f - 1.85f;
        num2 *= LevelEnsure.levelData.npcSpeedCorrect[pAI.m_nKartIndex - 1];
        this.m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * 22.5f;
        this.m_fMaxSpeed = num2 * 22.5f;
        this.m_pfAcceleration = acceleration;
        int j = 0;
        while (j < this.m_pfAcceleration.Length)
        {
            // Final scaling: with competitiveForce 1200 and a correction of 1, the first entry
            // becomes 0.92 * 3 * 0.045 = 0.1242.
            this.m_pfAcceleration[j] *= 0.045f;
            j++;
        }
    }

    // ========== Public Methods ==========
    public void UpdateDelta(float fDelta)
    {
        RoadInfo.WPInfo currentWayPt = this.m_pAI.getCurrentWayPt();
        // The cross product's length divided by the waypoint direction's length is the kart's
        // perpendicular distance to the line through the waypoint. The sign of its y component
        // tells which side of that line the kart is on.
        Vector3 lhs = Vector3.Cross(this.m_pAI.transform.position - currentWayPt.position, currentWayPt.direction);
        float expectVel_y = Vector3.Magnitude(lhs) / currentWayPt.direction.magnitude;
        // Dead zone of 2.5 units: a kart closer than that gets no sideways push, and at 5 units
        // num is 1, so m_velocity.x becomes 0.5 in magnitude.
        float num = (expectVel_y - 2.5f) / 2.5f;
        if (num < 0f)
        {
            num = 0f;
        }
        // The side of the line, read from lhs.y, sets the sign of the sideways push.
        if (lhs.y <= 0f)
        {
            num = -num;
        }
        this.m_pAI.m_velocity.x = num * 0.5f;
        this.m_pAI.updateVelocity(this.m_fMaxSpeed, 0f, this.m_pfAcceleration);
        // The sideways push is scaled by forward speed: at z = 30 it is unchanged, at z = 15 it is
        // halved, and at rest it is zero.
        this.m_pAI.m_velocity.x = this.m_pAI.m_velocity.x * (this.m_pAI.m_velocity.z / 30f);
        bool flag = false;
        // MovePhy runs first; UpdateMod then works on the velocity MovePhy may have changed (both
        // take it by ref) and outputs the rotation later given to the shadow.
        this.m_pSteerCtrl.MovePhy(this.m_pSteerArg, ref this.m_pAI.m_velocity, 0f, fDelta, flag);
        Quaternion rotation;
        this.m_pSteerCtrl.UpdateMod(this.m_pSteerArg, ref this.m_pAI.m_velocity, this.m_pAI.m_gmKart.transform, 0f, fDelta, out rotation);
        // 57.29578 converts m_fRoadRotX from radians to degrees; the result tilts the model about
        // its local X axis on top of the rotation UpdateMod set.
        this.m_pAI.m_gmKart.transform.rotation *= Quaternion.Euler(this.m_pAI.m_fRoadRotX * 57.29578f, 0f, 0f);
        // Raises the model 0.15 units per unit of m_fRoadRotX; negative values lower it.
        this.m_pAI.m_gmKart.transform.position += new Vector3(0f, this.m_pAI.m_fRoadRotX * 0.15f, 0f);
        // The shadow gets UpdateMod's rotation, without the extra X tilt added above.
        this.m_pAI.updateKartShadow(ref rotation);
    }
}

/// <summary>
/// AI逻辑
/// </summary>
public class AILogic2 : AIKartLogic
{
    // ========== Fields ==========
    public KartController m_pAI;
    protected SteerArg[] m_pSteerArg;
    protected SteerCtrl m_pSteerCtrl;
    protected float m_fMaxSpeed;
    protected float[] m_pfAcceleration;
    protected int m_nRunnerFnType;
    protected float m_fPlayerSpeed;

    // ========== Constructor ==========
    public AILogic2(KartController pAI)
    {
        this.m_pAI = pAI;
        this.m_pSteerArg = new SteerArg[1];
        this.m_pSteerArg[0].SetArgAI(pAI.transform, pAI);
        this.m_pSteerCtrl = new AISteerCtrl();

        // Same cap and acceleration derivation as AILogic1; only UpdateDelta's speed rule differs.
        float speedQuotiety = ((LevelEnsure.levelData.competitiveForce * 0.25f - 300f) / 200f + 3f) * LevelEnsure.levelData.npcAcceCorrect[this.m_pAI.m_nKartIndex - 1];
        float[] acceleration = new float[]
        {
            0.92000f, 0.84000f, 0.760f, 0.6800f, 0.6000f
        };
        int i = 0;
        while (i < acceleration.Length)
        {
            acceleration[i] *= speedQuotiety;
            i++;
        }

        float num2 = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400f) / 2000f, 0.1f) * 3.5f - 1.85f;
        num2 *= LevelEnsure.levelData.npcSpeedCorrect[pAI.m_nKartIndex - 1];
        this.m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * 22.5f;
        this.m_fMaxSpeed = num2 * 22.5f;
        this.m_pfAcceleration = acceleration;
        int j = 0;
        while (j < this.m_pfAcceleration.Length)
        {
            this.m_pfAcceleration[j] *= 0.045f;
            j++;
        }
    }

    // ========== Protected Methods ==========
    protected float npcCalcAcceleration_Add(KartController pPlayer)
    {
        // The bonus applies only while the player's speed scale is above this kart's cap;
        // otherwise it is 0.
        if (this.m_fPlayerSpeed > this.m_fMaxSpeed)
        {
            float value;
            // Only a positive rank-index gap (player's index larger) adds speed, at m_fPlayerSpeed
            // per 32 units: with m_fPlayerSpeed 45 and a gap of 16, the bonus is 22.5.
            float num = pPlayer.m_fRankIndex - this.m_pAI.m_fRankIndex;
            if (num > 0f)
            {
                value = this.m_fPlayerSpeed * (num / 32f);
            }
            else
            {
                value = 0f;
            }
            return value;
        }
        return 0f;
    }

    // ========== Public Methods ==========
    public void UpdateDelta(float fDelta)
    {
        RoadInfo.WPInfo currentWayPt = this.m_pAI.getCurrentWayPt();
        Vector3 lhs = Vector3.Cross(this.m_pAI.transform.position - currentWayPt.position, currentWayPt.direction);
        float expectVel_y = Vector3.Magnitude(lhs) / currentWayPt.direction.magnitude;
        float num = (expectVel_y - 2.5f) / 2.5f;
        if (num < 0f)
        {
            num = 0f;
        }
        if (lhs.y <= 0f)
        {
            num = -num;
        }
        this.m_pAI.m_velocity.x = num * 0.5f;
        // Looked up every frame and cast through object, so GetPlayer's result must be a
        // KartController or the cast throws.
        KartController pPlayer = (KartController)(object)RoadInfo.g_currentRoad.GetPlayer();
        float num2 = this.m_fMaxSpeed + this.npcCalcAcceleration_Add(pPlayer);
        // The cap never exceeds twice the player's speed: with a cap of 37.125, player speed 45
        // and a gap of 64, the sum 37.125 + 90 = 127.125 is cut to 90.
        if (num2 > this.m_fPlayerSpeed * 2f)
        {
            num2 = this.m_fPlayerSpeed * 2f;
        }
        this.m_pAI.updateVelocity(num2, 0f, this.m_pfAcceleration);
        this.m_pAI.m_velocity.x = this.m_pAI.m_velocity.x * (this.m_pAI.m_velocity.z / 30f);
        bool flag = false;
        this.m_pSteerCtrl.MovePhy(this.m_pSteerArg, ref this.m_pAI.m_velocity, 0f, fDelta, flag);
        Quaternion rotation;
        this.m_pSteerCtrl.UpdateMod(this.m_pSteerArg, ref this.m_pAI.m_velocity, this.m_pAI.m_gmKart.transform, 0f, fDelta, out rotation);
        this.m_pAI.m_gmKart.transform.rotation *= Quaternion.Euler(this.m_pAI.m_fRoadRotX * 57.29578f, 0f, 0f);
        this.m_pAI.m_gmKart.transform.position += new Vector3(0f, this.m_pAI.m_fRoadRotX * 0.15f, 0f);
        this.m_pAI.updateKartShadow(ref rotation);
    }
}

/// <summary>
/// AI逻辑
/// </summary>
public class AILogic3 : AIKartLogic
{
    // ========== Fields ==========
    public KartController m_pAI;
    protected SteerArg[] m_pSteerArg;
    protected SteerCtrl m_pSteerCtrl;
    protected float m_fMaxSpeed;
    protected float[] m_pfAcceleration;
    protected int m_nRunnerFnType;
    protected float m_fPlayerSpeed;

    // ========== Constructor ==========
    public AILogic3(KartController pAI)
    {
        this.m_pAI = pAI;
        this.m_pSteerArg = new SteerArg[1];
        this.m_pSteerArg[0].SetArgAI(pAI.transform, pAI);
        this.m_pSteerCtrl = new AISteerCtrl();

        float speedQuotiety = ((LevelEnsure.levelData.competitiveForce * 0.25f - 300f) / 200f + 3f) * LevelEnsure.levelData.npcAcceCorrect[this.m_pAI.m_nKartIndex - 1];
        float[] acceleration = new float[]
        {
            0.92000f, 0.84000f, 0.760f, 0.6800f, 0.6000f
        };
        int i = 0;
        while (i < acceleration.Length)
        {
            acceleration[i] *= speedQuotiety;
            i++;
        }

        float num2 = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400f) / 2000f, 0.1f) * 3.5f - 1.85f;
        num2 *= LevelEnsure.levelData.npcSpeedCorrect[pAI.m_nKartIndex - 1];
        this.m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * 22.5f;
        this.m_fMaxSpeed = num2 * 22.5f;
        this.m_pfAcceleration = acceleration;
        int j = 0;
        while (j < this.m_pfAcceleration.Length)
        {
            this.m_pfAcceleration[j] *= 0.045f;
            j++;
        }
    }

    // ========== Protected Methods ==========
    protected float npcCalcAcceleration_2(KartController pPlayer)
    {
        // Signed adjustment from the rank-index gap; UpdateDelta treats a positive result as a
        // separate speed value and a zero or negative one as a cut to the cap.
        float value;
        float num = pPlayer.m_fRankIndex - this.m_pAI.m_fRankIndex;
        if (num > 0f)
        {
            // 1.5 * m_fPlayerSpeed per 16 units of gap: player speed 45 and a gap of 8 give 33.75.
            value = this.m_fPlayerSpeed * 1.5f * (num / 16f);
        }
        else
        {
            // The gap is scaled per 128 units and clamped at -1, so the cut is at most 0.9 *
            // m_fMaxSpeed. A gap of -64 gives -0.45 * m_fMaxSpeed, and any gap of -128 or less
            // gives the full -0.9.
            float num2 = num / 128f;
            if (num2 < -1f)
            {
                num2 = -1f;
            }
            value = this.m_fMaxSpeed * 0.9f * num2;
        }
        return value;
    }

    // ========== Public Methods ==========
    public void UpdateDelta(float fDelta)
    {
        RoadInfo.WPInfo currentWayPt = this.m_pAI.getCurrentWayPt();
        Vector3 lhs = Vector3.Cross(this.m_pAI.transform.position - currentWayPt.position, currentWayPt.direction);
        float expectVel_y = Vector3.Magnitude(lhs) / currentWayPt.direction.magnitude;
        float num = (expectVel_y - 2.5f) / 2.5f;
        if (num < 0f)
        {
            num = 0f;
        }
        if (lhs.y <= 0f)
        {
            num = -num;
        }
        this.m_pAI.m_velocity.x = num * 0.5f;
        KartController pPlayer = (KartController)(object)RoadInfo.g_currentRoad.GetPlayer();
        float num2 = this.npcCalcAcceleration_2(pPlayer);
        // A positive result goes in updateVelocity's second argument with the cap kept at
        // m_fMaxSpeed. Zero or negative lowers the cap, never below 0.1 * m_fMaxSpeed, and passes
        // 0 as the second value.
        if (num2 > 0f)
        {
            this.m_pAI.updateVelocity(this.m_fMaxSpeed, num2, this.m_pfAcceleration);
        }
        else
        {
            this.m_pAI.updateVelocity(this.m_fMaxSpeed + num2, 0f, this.m_pfAcceleration);
        }
        this.m_pAI.m_velocity.x = this.m_pAI.m_velocity.x * (this.m_pAI.m_velocity.z / 30f);
        bool flag = false;
        this.m_pSteerCtrl.MovePhy(this.m_pSteerArg, ref this.m_pAI.m_velocity, 0f, fDelta, flag);
        Quaternion rotation;
        this.m_pSteerCtrl.UpdateMod(this.m_pSteerArg, ref this.m_pAI.m_velocity, this.m_pAI.m_gmKart.transform, 0f, fDelta, out rotation);
        this.m_pAI.m_gmKart.transform.rotation *= Quaternion.Euler(this.m_pAI.m_fRoadRotX * 57.29578f, 0f, 0f);
        this.m_pAI.m_gmKart.transform.position += new Vector3(0f, this.m_pAI.m_fRoadRotX * 0.15f, 0f);
        this.m_pAI.updateKartShadow(ref rotation);
    }
}

/// <summary>
/// AI逻辑
/// </summary>
public class AILogic4 : AIKartLogic
{
    // ========== Fields ==========
    public KartController m_pAI;
    protected SteerArg[] m_pSteerArg;
    protected SteerCtrl m_pSteerCtrl;
    protected float m_fMaxSpeed;
    protected float[] m_pfAcceleration;
    protected int m_nRunnerFnType;
    protected float m_fPlayerSpeed;
    /// <summary>
    /// Mode of the speed rule that persists across frames: 0 uses the plain cap, 1 adds a second
    /// speed value, and 2 lowers the cap. It starts at 0 as the int field default.
    /// </summary>
    protected int m_nRunnerState4;

    // ========== Constructor ==========
    public AILogic4(KartController pAI)
    {
        this.m_pAI = pAI;
        this.m_pSteerArg = new SteerArg[1];
        this.m_pSteerArg[0].SetArgAI(pAI.transform, pAI);
        this.m_pSteerCtrl = new AISteerCtrl();

        float speedQuotiety = ((LevelEnsure.levelData.competitiveForce * 0.25f - 300f) / 200f + 3f) * LevelEnsure.levelData.npcAcceCorrect[this.m_pAI.m_nKartIndex - 1];
        float[] acceleration = new float[]
        {
            0.92000f, 0.84000f, 0.760f, 0.6800f, 0.6000f
        };
        int i = 0;
        while (i < acceleration.Length)
        {
            acceleration[i] *= speedQuotiety;
            i++;
        }

        float num2 = Mathf.Pow((LevelEnsure.levelData.competitiveForce * 0.75f - 400f) / 2000f, 0.1f) * 3.5f - 1.85f;
        num2 *= LevelEnsure.levelData.npcSpeedCorrect[pAI.m_nKartIndex - 1];
        this.m_fPlayerSpeed = LevelEnsure._userCarData.GetTotalMaxSpeedQuotiety() * 22.5f;
        this.m_fMaxSpeed = num2 * 22.5f;
        this.m_pfAcceleration = acceleration;
        int j = 0;
        while (j < this.m_pfAcceleration.Length)
        {
            this.m_pfAcceleration[j] *= 0.045f;
            j++;
        }
    }

    // ========== Protected Methods ==========
    protected float npcCalcAcceleration_Fast(KartController pPlayer)
    {
        float value;
        float num = pPlayer.m_fRankIndex - this.m_pAI.m_fRankIndex;
        if (num > 0f)
        {
            value = this.m_fMaxSpeed * 3.5f * (num / 128f);
        }
        else
        {
            float num2 = num / 128f;
            if (num2 < -1f)
            {
                num2 = -1f;
            }
            value = this.m_fMaxSpeed * 0.9f * num2;
        }
        return value;
    }

    // ========== Public Methods ==========
    public void UpdateDelta(float fDelta)
    {
        RoadInfo.WPInfo currentWayPt = this.m_pAI.getCurrentWayPt();
        Vector3 lhs = Vector3.Cross(this.m_pAI.transform.position - currentWayPt.position, currentWayPt.direction);
        float expectVel_y = Vector3.Magnitude(lhs) / currentWayPt.direction.magnitude;
        float num = (expectVel_y - 2.5f) / 2.5f;
        if (num < 0f)
        {
            num = 0f;
        }
        if (lhs.y <= 0f)
        {
            num = -num;
        }
        this.m_pAI.m_velocity.x = num * 0.5f;
        KartController pPlayer = (KartController)(object)RoadInfo.g_currentRoad.GetPlayer();
        float diff = pPlayer.m_fRankIndex - this.m_pAI.m_fRankIndex;
        // Exit thresholds are derived from 6: state 1 is left when the gap falls below -0.6 and
        // state 2 when it rises above 15, both farther out than the entry thresholds of +1 and -2.
        float num2 = 6f;
        switch (this.m_nRunnerState4)
        {
            case 0:
                {
                    // A state change takes effect next frame; this frame still runs with the plain
                    // m_fMaxSpeed.
                    if (diff > 1f)
                    {
                        this.m_nRunnerState4 = 1;
                    }
                    else if (diff < -2f)
                    {
                        this.m_nRunnerState4 = 2;
                    }
                    this.m_pAI.updateVelocity(this.m_fMaxSpeed, 0f, this.m_pfAcceleration);
                    break;
                }
            case 1:
                {
                    if (diff < -num2 * 0.1f)
                    {
                        this.m_nRunnerState4 = 0;
                    }
                    // The second value is m_fMaxSpeed times |gap| / 80, clamped to 0.15..3: a gap
                    // of 40 gives 0.5 * m_fMaxSpeed, and a gap near zero still gives 0.15.
                    this.m_pAI.updateVelocity(this.m_fMaxSpeed, this.m_fMaxSpeed * Mathf.Clamp(Mathf.Abs(diff) / 80f, 0.15f, 3f), this.m_pfAcceleration);
                    break;
                }
            case 2:
                {
                    if (diff > num2 * 2.5f)
                    {
                        this.m_nRunnerState4 = 0;
                    }
                    // The cap is cut by |gap| / 160, up to 55%: a gap of -80 halves it. Because
                    // the absolute value is used, a positive gap below 15 also lowers the cap
                    // until the state returns to 0.
                    this.m_pAI.updateVelocity(this.m_fMaxSpeed - this.m_fMaxSpeed * Mathf.Clamp(Mathf.Abs(diff) / 160f, 0f, 0.55f), 0f, this.m_pfAcceleration);
                    break;
                }
        }
        this.m_pAI.m_velocity.x = this.m_pAI.m_velocity.x * (this.m_pAI.m_velocity.z / 30f);
        bool flag = false;
        this.m_pSteerCtrl.MovePhy(this.m_pSteerArg, ref this.m_pAI.m_velocity, 0f, fDelta, flag);
        Quaternion rotation;
        this.m_pSteerCtrl.UpdateMod(this.m_pSteerArg, ref this.m_pAI.m_velocity, this.m_pAI.m_gmKart.transform, 0f, fDelta, out rotation);
        this.m_pAI.m_gmKart.transform.rotation *= Quaternion.Euler(this.m_pAI.m_fRoadRotX * 57.29578f, 0f, 0f);
        this.m_pAI.m_gmKart.transform.position += new Vector3(0f, this.m_pAI.m_fRoadRotX * 0.15f, 0f);
        this.m_pAI.updateKartShadow(ref rotation);
    }
}
