/*
 * Moves one kart. Each physics step, a CharacterController is driven by a local-space velocity
 * plus a decaying world-space impulse, and gravity builds while the kart is airborne. Two downward
 * road raycasts set the road pitch and an airtime that triggers the flying and landing hooks.
 * Contact handlers turn kart, police and obstacle hits into opposite impulses or speed limits.
 * Timed effects sit in a five-slot array that putEffect fills, updateEffect ticks and finalizes,
 * and ColliderFinalize empties. ColliderInitialize must run first, and a static race state shared
 * by all karts gates speed and rank changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.ComponentModel;

public class KartController : IKartObj
{
    public enum raceState
    {
        Waiting = 0,
        Start,
        Over,
    };

    /// <summary>
    /// Shared by every kart and also read by KartEffects.NpcAlg_MxSpeedAddMod. Waiting blocks
    /// updateVelocity and rank counting, and only Start makes IsPlaying return true.
    /// </summary>
    [HideInInspector]
    internal static raceState g_nRaceState = raceState.Waiting;

    static protected GameObject g_pFireParticle = null;
    static protected GameObject g_pFireParticle2 = null;

    static protected GameObject g_pLandingDustyParticle = null;

    // component instance:
    [HideInInspector]
    public CharacterController m_pController;


    // for rank:
    [HideInInspector]
    public float m_fRankIndex = 0.0f;

    // kart's variables:
    // m_impulse: for extern impulse applying, Interpolate by time.
    // m_velocity: for the kart's own velocity, interpolate by some accelarating.
    protected Vector3 m_impulse = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// m_velocity is local (z forward, y up). ColliderFixedUpdate converts it with
    /// TransformDirection before adding m_impulse, which is already in world space.
    /// </summary>
    [HideInInspector]
    public Vector3 m_velocity = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Road pitch in radians, eased from the raycasts; updateKartShadow turns it into degrees.
    /// </summary>
    [HideInInspector]
    internal float m_fRoadRotX = 0.0f;
    /// <summary>
    /// Seconds of physics steps in which the two road rays did not both hit; it is zeroed when both
    /// hit or in SetTransform.
    /// </summary>
    protected float m_fOnFlying = 0.0f;


    /// <summary>
    /// updateCrashed moves and rolls this model without touching the kart transform, and
    /// SetTransform snaps it back. Its children supply the wheels and the gear-switch object.
    /// </summary>
    public GameObject m_gmKart;
    protected Transform changeGearEffect;
    public GameObject m_gmShadow;

    // effect component:
    protected Transform[] m_pWheels = null;
    /// <summary>
    /// Indexed by the low 16 bits of an effect id. ColliderInitialize allocates five slots, so
    /// every effect method needs that call to have run first.
    /// </summary>
    protected KartEffects.IEffect[] m_pEffects = null;



    //-------------------commands:
    public const int nEffect_Runner = 0;                // make normal effects : kart wheel-rotation, and ...
    /// <summary>
    /// Each id holds a kind in the upper 16 bits and an m_pEffects slot in the lower 16. putEffect
    /// switches on the whole id but indexes with id &amp; 0xFFFF, so nEffect_Crashed (0x10000) uses
    /// slot 0 along with nEffect_Runner, and nEffect_Landing (0x60000 | 3) uses slot 3.
    /// </summary>
    public const int nEffect_Crashed = 0x01 << 16;      // start a effect: kart is crashed, and play for a few times, finally remove this effect.
    public const int nEffect_Quaterpipe = 0x02 << 16;   // start a effect: kart is penetrate the QuaterPipe with sparks.
    public const int nEffect_Rollerpipe = 0x03 << 16;   // start a effect: kart is the rollerPipe.
    public const int nEffect_Gearswtich = 0x04 << 16 | 1;   // start a effect: kart gear switch
    public const int nEffect_Prefectdrive = 0x05 << 16 | 2; // start a effect: kart perfect drive
    public const int nEffect_Landing = 0x06 << 16 | 3;      // start a effect: kart landing
    public const int nEffect_DelyCallback = 0x07 << 16 | 4; // start a effect: Dely Callback, the callback fun warn with [pfnDelyCallback(object pData, int nKey, float fElpise)]
	/// <summary>
	/// This id, nEffect_DelyCallback and nEffect_NpcSpeedAlg1 all map to slot 4, so only one of
	/// them is held at a time.
	/// </summary>
	public const int nEffect_GameOverFireworks = 0x08 << 16 | 4; // start a effect: game over fireworks
    public const int nEffect_NpcSpeedAlg1 = 0x9 << 16 | 4;

    public static bool IsPlaying()
    {
        return g_nRaceState == raceState.Start;
    }

    public virtual bool IsOnNitro()
    {
        return false;
    }

    public bool IsFlying()
    {
        return (m_fOnFlying > g_fMinFlyTime);
    }

    public virtual void PlayEffect_Damaged(int nRhs, ref Vector3 worldPos)
    {
        
    }

    public virtual void PlayEffect_Crashed(ref Vector3 worldPos)
    {
        // The crash effect takes slot 0; when it ends, updateEffect calls setDefaultEffect to
        // refill that slot.
        putEffect(nEffect_Crashed, null, null);
    }

    public virtual void PlayEffect_Eliminated()
    {
        
    }

    public virtual void PlayEffect_QuaterPipe()
    {
        
    }

    public virtual void PlayEffect_PrefectDrive()
    {
        // Spawns a new UI prefab on every call under the in-game UI container, placed at its local
        // origin; KartEffects.PrefectDrive calls this every ten seconds.
        GameObject gmEffect = GameObject.Instantiate(Resources.Load("GameInProp/CarPerfectDrive") as GameObject);
        gmEffect.transform.parent = GameObject.Find("GameInUI Root/Container").transform;
        gmEffect.transform.localPosition = Vector3.zero;
        gmEffect.transform.localScale = new Vector3(1, 1, 1);
    }

    protected virtual void setDefaultEffect()
    {
    }

    protected virtual void OnFlying(float fFlyTm)
    {
    }

    protected virtual void onLanding(float fFlyTm)
    {
    }

    public virtual void OnAIContactPlayer(KartController pAI, Vector3 worldPos, int nType)
    {

    }

    public virtual void onContact(Collider contactObj, ControllerColliderHit hit)
    {

    }

    protected virtual void onGearSwitched(int nGearIndex)
    {
        // The gear index is ignored here. The gear effect is made only when slot 1 is empty, so
        // switches during its 0.35 s don't restart it.
        putEffect(nEffect_Gearswtich, null, null);
    }

    protected void enablePhyKart(bool bActive)
    {
        m_pController.enabled = bActive;
        m_pController.detectCollisions = bActive;
    }

    public void EnableMod(bool bActive)
    {
        m_gmShadow.SetActive(bActive);
        enablePhyKart(bActive);
    }

    /// <summary>
    /// Called once per tick by KartEffects.KartCrashedEffect. The 0.07 lift and 7 degree roll are
    /// per call, not scaled by fDelta, and physics stays off until that effect's EffFinalize runs.
    /// </summary>
    public virtual void updateCrashed(float fDelta)
    {
        m_gmKart.transform.position += new Vector3(0, 0.07f, 0);
        m_gmKart.transform.rotation *= Quaternion.Euler(0.0f, 0.0f, 7.0f);
        enablePhyKart(false);
    }

    /// <summary>
    /// Changes only m_velocity.z, splitting speed into fifths of fMaxSpeed. Example: with a cap of
    /// 20, z = 11.8 is section (int)(11.8/20*5) = 2; with pfAccel[2] = 0.5, z becomes 12.3, which
    /// is section 3, so onGearSwitched(4) fires. Steps ignore frame time, and above the cap speed
    /// drops 0.25 per call.
    /// </summary>
    internal void updateVelocity(float fMaxSpeed, float fAddSpeed, float[] pfAccel)
    {
        if (g_nRaceState == raceState.Waiting)
        {
            return;
        }
        
        {
            float fAccel;
            int nSection;
            // A boost above 0.1 lifts the cap for this call and replaces the table with a flat
            // 0.5. Otherwise pfAccel needs five entries.
            if (fAddSpeed > 0.1f)
            {
                fAccel = 0.5f;
                fMaxSpeed += fAddSpeed;
                nSection = Mathf.Clamp((int)((m_velocity.z / fMaxSpeed) * 5.0f), 0, 4);
            }
            else
            {
                nSection = Mathf.Clamp((int)((m_velocity.z / fMaxSpeed) * 5.0f), 0, 4);
                fAccel = pfAccel[nSection];
            }

            if (m_velocity.z < fMaxSpeed)
            {
                m_velocity.z +=  (fAccel);
            }
            else if (m_velocity.z > fMaxSpeed)
            {
                m_velocity.z -= 0.25f;
            }

            // Comparing the sections before and after catches a crossing in either direction; the
            // gear passed on runs from 1 to 5.
            int nSecRst = Mathf.Clamp((int)((m_velocity.z / fMaxSpeed) * 5.0f), 0, 4);
            if (nSection != nSecRst)
            {
                onGearSwitched(nSecRst + 1);
            }
        }
    }

    protected KartController getComponentIKartObj(GameObject pObject, int nType)
    {
        KartController pKartObj = pObject.GetComponent<KartController>();
        return pKartObj;
    }

    internal void updateKartShadow(ref Quaternion addRot)
    {
        // Applies the kart rotation, then the road pitch converted from radians, then addRot; the
        // shadow sits 0.05 above the kart.
        m_gmShadow.transform.rotation = transform.rotation * Quaternion.Euler(m_fRoadRotX * Mathf.Rad2Deg, 0.0f, 0.0f)* addRot;
        m_gmShadow.transform.position = transform.position + new Vector3(0.0f, 0.05f, 0.0f);
    }
    /// <summary>
    /// Turns the kart about its y axis onto the current waypoint direction in one step. The
    /// SteerCtrl.degreeZX angle is used as a magnitude whose sign comes from the direction's local
    /// x, and an x of exactly 0 turns nothing.
    /// </summary>
    protected void resetDirectionY()
    {
        Transform xform = transform;
        RoadInfo.WPInfo currentWpInfo = getCurrentWayPt();
        Vector3 dir = xform.InverseTransformDirection(currentWpInfo.direction);
        Vector3 zDir = Vector3.forward;
        float fYDegree = SteerCtrl.degreeZX(ref dir, ref zDir);

        if (dir.x > 0.0f)
        {
            xform.rotation *= Quaternion.Euler(0.0f, fYDegree, 0.0f);
        }
        else if (dir.x < 0.0f)
        {
            xform.rotation *= Quaternion.Euler(0.0f, -fYDegree, 0.0f);
        }
    }

    //////////////////////////////contaction 
    protected void onContact_PlayerVSAI(KartController pPlayer, KartController pAI, UnityEngine.Vector3 worldPos)
    {
        // The push shrinks with distance d: power is (4 - d)/4, so d = 2 gives a length-10 vector
        // before its world x is halved, and beyond 4 the power is 0.001. Each kart gets the vector
        // in opposite directions, scaled by its own speed factor, so a stopped kart is not pushed.
        Vector3 dir = pPlayer.transform.position - pAI.transform.position;
        float magnitude = dir.magnitude;
        float impulsePower = (4.0f - magnitude) / 4.0f;
        if (impulsePower < 0.0f)
        {
            impulsePower = 0.001f;
        }
        dir.Normalize();
        dir *= impulsePower * 20.0f;
        dir.x *= 0.5f;
        pPlayer.ApplyImpulse(dir * pPlayer.GetCurrentSpeedFactor());
        pAI.ApplyImpulse((-dir) * pAI.GetCurrentSpeedFactor());
    }

    protected void onContact_AIVSAI(KartController pAI1, KartController pAI2, UnityEngine.Vector3 worldPos)
    {
        // Here the push grows with distance: it is three times the separation, capped at length 3,
        // so karts 0.5 apart get 1.5 and karts 2 apart get 3.
        Vector3 dir = pAI1.transform.position - pAI2.transform.position;
        dir *= 3.0f;
        if (dir.magnitude > 3.0f)
        {
            dir.Normalize();
            dir *= 3.0f;
        }
        pAI1.ApplyImpulse(dir * pAI1.GetCurrentSpeedFactor());
        pAI2.ApplyImpulse((-dir) * pAI2.GetCurrentSpeedFactor());
    }

    protected void onContact_Kart2Police(KartController pKart, KartController pPolice, UnityEngine.Vector3 worldPos)
    {
        // The command data carries the rank of the kart this method runs on, plus the other kart
        // and the contact point. The karts are pushed apart only when Cmd_ActivePolice returns
        // less than 1.
        cmdData data;
        data.f1 = m_fRankIndex;
        data.pAny = new object[] { pKart, worldPos };
        if (pPolice.RunCommand(objCmd.Cmd_ActivePolice, ref data) < 1)
        {
            Vector3 dir = pKart.transform.position - pPolice.transform.position;
            dir *= 3.0f;
            if (dir.magnitude > 3.0f)
            {
                dir.Normalize();
                dir *= 4.0f;
            }
            pKart.ApplyImpulse(dir * pKart.GetCurrentSpeedFactor());
            // A police kart with a speed factor under 0.01 uses g_fPhyKartHeight instead, so it is
            // still pushed when almost stopped.
            pPolice.ApplyImpulse((-dir) * (pPolice.GetCurrentSpeedFactor() < 0.01f ? g_fPhyKartHeight : pPolice.GetCurrentSpeedFactor()));
        }

    }

    protected void onContact_DynamicObstacle(UnityEngine.ControllerColliderHit hitObj)
    {
        // The kart impulse uses the distance clamped to 0.025, so it is at most 0.75 times the
        // speed factor, and forward speed drops by 10%. Obstacle forces are divided by the
        // obstacle's mass and applied as impulses, so its velocity change scales as 1/mass
        // squared; the call at the hit point also spins it. hitObj needs a rigidbody.
        Vector3 dir = transform.position - hitObj.point;
        float mag = dir.magnitude;
        dir.Normalize();
        m_velocity.z *= 0.9f;
        ApplyImpulse(dir * (Mathf.Clamp(mag, 0.0f, 0.025f) * 30.0f * GetCurrentSpeedFactor()));
        hitObj.rigidbody.AddForce(dir * (-50.0f / hitObj.rigidbody.mass), ForceMode.Impulse);
        hitObj.rigidbody.AddForceAtPosition(dir * (-150.0f / hitObj.rigidbody.mass), hitObj.point, ForceMode.Impulse);
    }

    protected void onContact_DynamicObstacle2(UnityEngine.ControllerColliderHit hitObj)
    {
        // A harder variant of onContact_DynamicObstacle: speed falls to 65%, and the obstacle
        // forces are 150 and 250 instead of 50 and 150.
        Vector3 dir = transform.position - hitObj.point;
        float mag = dir.magnitude;
        dir.Normalize();
        m_velocity.z *= 0.65f;
        ApplyImpulse(dir * (Mathf.Clamp(mag, 0.0f, 0.025f) * 30.0f * GetCurrentSpeedFactor()));

        hitObj.rigidbody.AddForce(dir * (-150.0f / hitObj.rigidbody.mass), ForceMode.Impulse);
        hitObj.rigidbody.AddForceAtPosition(dir * (-250.0f / hitObj.rigidbody.mass), hitObj.point, ForceMode.Impulse);
    }

    protected void onContact_ForkEnt(UnityEngine.GameObject hitObject)
    {
        ForkEntrance fEntrance = hitObject.GetComponent<ForkEntrance>();
        RoadInfo.g_currentRoad.GetForkEntData(fEntrance, out this.nCurrentWPIndexInBranch, out this.pCurrentBranch);
    }

    protected void onContact_QuaterPipe(UnityEngine.GameObject hitObject)
    {
        QuaterPipeTrigger pT = hitObject.GetComponent<QuaterPipeTrigger>();
        if (m_velocity.z < pT.m_fMinVelocityZ)
        {
            m_velocity.z = pT.m_fMinVelocityZ;
        }
        if (m_velocity.y < pT.m_fMinVelocityY)
        {
            m_velocity.y = pT.m_fMinVelocityY;
        }
    }

    //////////////////////////////////////////////////////////
    protected void onContact_Rail(float fLerp)
    {
        // Works like resetDirectionY but blends by fLerp per call: 0 keeps the heading, 1 snaps to
        // the waypoint, and values between turn part of the way.
        Transform xForm = transform;
        RoadInfo.WPInfo currentWpInfo = getCurrentWayPt();

        Vector3 dir = xForm.InverseTransformDirection(currentWpInfo.direction);
        Vector3 zDir = Vector3.forward;
        float fYDegree = SteerCtrl.degreeZX(ref dir, ref zDir);

        if (dir.x > 0.0f)
        {
            xForm.rotation = Quaternion.Lerp(xForm.rotation, xForm.rotation * Quaternion.Euler(0.0f, fYDegree, 0.0f), fLerp);
        }
        else if (dir.x < 0.0f)
        {
            xForm.rotation = Quaternion.Lerp(xForm.rotation, xForm.rotation * Quaternion.Euler(0.0f, -fYDegree, 0.0f), fLerp);
        }
    }

    public Vector3 GetVelocity()
    {
        return m_velocity;
    }

    public float GetCurrentSpeedFactor()
    {
        // Forward speed divided by g_fBaseSpeed: base speed gives 1 and half speed gives 0.5.
        // Reversing gives a negative factor, which flips contact pushes.
        return m_velocity.z / g_fBaseSpeed;
    }

    public static Transform[] getWheels(Transform kart)
    {
        // One entry per g_strWheelId name, in the same order; a name with no match leaves a null
        // entry.
        Transform[] targetWheels = new Transform[g_strWheelId.Length];

        for (int i = 0; i < g_strWheelId.Length; ++i)
        {
            targetWheels[i] = kart.FindChild(g_strWheelId[i]);
        }

        return targetWheels;
    }

    override public void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        base.ColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        transform.position = pos;
        transform.rotation = rotation;
        m_pController = GetComponent<CharacterController>();
        // Seeds a per-kart fraction so karts rank apart before any crossing. Each crossing adds 1,
        // so kart 3 after two crossings holds 2.003.
        m_fRankIndex = m_nKartIndex * 0.001f;

        m_pWheels = getWheels(m_gmKart.transform);
        changeGearEffect = m_gmKart.gameObject.transform.FindChild("DangWei");
        
        m_pEffects = new KartEffects.IEffect[5];
        m_velocity = Vector3.zero;
    }

    /// <summary>
    /// Creates or replaces the effect in the id's slot. Crashed and DelyCallback replace the
    /// occupant, finalizing it first. The other handled ids act only on an empty slot, and
    /// unhandled ids such as nEffect_Quaterpipe do nothing.
    /// </summary>
    public void putEffect(int nEffectId, object pArg1, object pArg2)
    {
        int nEffId = nEffectId & 0xFFFF;

        switch(nEffectId)
        {
            case nEffect_Runner:
            {
                setDefaultEffect();
                break;
            }
            case nEffect_Crashed:
            {
                if (m_pEffects[nEffId] != null)
                {
                    m_pEffects[nEffId].EffFinalize();
                }
                m_pEffects[nEffId] = new KartEffects.KartCrashedEffect(this);
                break;
            }
            case nEffect_Gearswtich:
            {
                if (m_pEffects[nEffId] == null)
                {
                    KartEffects.GearSwitch pGearSwitch = new KartEffects.GearSwitch(changeGearEffect);
                    m_pEffects[nEffId] = pGearSwitch;
                }
                break;
            }
            case nEffect_Prefectdrive:
            {
                if (m_pEffects[nEffId] == null)
                {
                    KartEffects.PrefectDrive pEff = new KartEffects.PrefectDrive(this);
                    m_pEffects[nEffId] = pEff;
                }
                break;
            }
            case nEffect_Landing:
            {
                if (m_pEffects[nEffId] == null)
                {
                    KartEffects.KartLanding pEff = new KartEffects.KartLanding(this, pArg1 as Animator);
                    m_pEffects[nEffId] = pEff;
                }
                break;
            }
            case nEffect_DelyCallback:
            {
                // Any slot-4 occupant other than DelyCallBack returns 0 for IsFinalized, so it is
                // finalized too.
                if (m_pEffects[nEffId] != null && m_pEffects[nEffId].RunCommand(KartEffects.EffCmd.IsFinalized, null, null) == 0)
                {
                    m_pEffects[nEffId].EffFinalize();
                }
                KartEffects.pfnDelyCallback pfn = pArg1 as KartEffects.pfnDelyCallback;
                // pArg2 must box a float, and pArg1 must hold a pfnDelyCallback or null; the
                // callback key is always 0.
                float fDly = (float)pArg2;
                m_pEffects[nEffId] = new KartEffects.DelyCallBack(pfn, 0, fDly);
                break;
            }
            case nEffect_GameOverFireworks:
            {
                if (m_pEffects[nEffId] == null)
                {
                    m_pEffects[nEffId] = new KartEffects.GameEndFireworks(this);
                }
                break;
            }
            case nEffect_NpcSpeedAlg1:
            {
                NpcController pThis = pArg1 as NpcController;
                // pArg2 must box a KeyValuePair<float, float> of effect time and speed bonus. It
                // is unboxed before the slot check, so a wrong type throws even when the slot is
                // already taken.
                KeyValuePair<float, float> args = (KeyValuePair<float, float>)pArg2;
                if (m_pEffects[nEffId] == null)
                {
                    m_pEffects[nEffId] = new KartEffects.NpcAlg_MxSpeedAddMod(pThis, args.Key, args.Value);
                }
                break;
            }
            default:
            {
                break;
            }
        }
    }

    protected KartEffects.IEffect getEffect(int nEffectId)
    {
        int nEffId = nEffectId & 0xFFFF;
        return m_pEffects[nEffId];
    }

    protected void updateEffect(float fDelta)
    {
        {
            KartEffects.IEffect pEffect;
            for (int nEffectIndex = 0, nMax = m_pEffects.Length; nEffectIndex < nMax; ++nEffectIndex)
            {
                pEffect = m_pEffects[nEffectIndex];
                if (pEffect == null)
                {
                    continue;
                }
                // The slot is cleared before EffFinalize so that a callback run there can store a
                // new effect in it. Any effect ending in slot 0 makes setDefaultEffect refill that
                // slot.
                if(!pEffect.UpdateDelta(fDelta, 0))
                {
                    m_pEffects[nEffectIndex] = null;
                    pEffect.EffFinalize();
                    if (nEffectIndex == 0) // nEffect_Runner
                    {
                        setDefaultEffect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts two rays of length 1.75 down the kart's up axis, from points 1 above and 1 ahead or
    /// behind, on the road layer only. nRayHitState is 0 for no hit, 1 for front only, -1 for rear
    /// only and 2 for both; only state 2 makes both hits valid.
    /// </summary>
    protected void rayCastDown(out RaycastHit frontHit, out RaycastHit rearHit, out int nRayHitState)
    {
        Transform xform = transform;
        Vector3 dir = -xform.up;
        float fHeight = 1.75f;
        Ray frontRay = new Ray(xform.TransformPoint(0.0f, 1.0f, 1.0f), dir);
        Ray rearRay = new Ray(xform.TransformPoint(0.0f, 1.0f, -1.0f), dir);

        nRayHitState = 0;
        if (Physics.Raycast(frontRay, out frontHit, fHeight, g_nLayerMask_RoadOnly))
        {
            nRayHitState = 1;
        }
        if (Physics.Raycast(rearRay, out rearHit, fHeight, g_nLayerMask_RoadOnly))
        {
            if (nRayHitState == 1)
            {
                ++nRayHitState;
            }
            else
            {
                nRayHitState = -1;
            }
        }
    }

    public override void ColliderUpdate(float fDelta)
    {
        updateEffect(fDelta);
    }

    public void ApplyImpulse(Vector3 impulse)
    {
        m_impulse += impulse;
    }

    /// <summary>
    /// The impulse lerps toward zero by fDelta * g_fPhyKartHeight, which Lerp clamps to 1. Then the
    /// controller moves and the rays classify road contact.
    /// </summary>
    public override void ColliderFixedUpdate(float fDelta)
    {
        // Caculate kart impulse:
        m_impulse = Vector3.Lerp(m_impulse, Vector3.zero, fDelta * g_fPhyKartHeight);

        // set kart velocity:
        bool bIsGrounded = m_pController.isGrounded;
        Vector3 vecKartMove;
        if (bIsGrounded)
        {
            vecKartMove = (transform.TransformDirection(m_velocity) + m_impulse) * fDelta;
            m_pController.Move(vecKartMove);
            // A falling y is eased a quarter of the way to 0 on each grounded step.
            if (m_velocity.y < 0.0f)
            {
                m_velocity.y = Mathf.Lerp(m_velocity.y, 0.0f, 0.25f);
            }
        }
        else
        {
            // Gravity is added in the kart's local frame because m_velocity is local, so on a
            // pitched kart part of it lands in z.
            Vector3 dirDown = transform.InverseTransformDirection(0.0f, -9.8f * fDelta, 0.0f);
            m_velocity += dirDown;

            vecKartMove = (transform.TransformDirection(m_velocity) + m_impulse) * fDelta;
            m_pController.Move(vecKartMove);
        }

        RaycastHit frontHit; RaycastHit rearHit;
        int nRayHitState;

        rayCastDown(out frontHit, out rearHit, out nRayHitState);
        // States 0, 1 and -1 all count as airtime even while the controller reports grounded.
        // Front only eases pitch toward 0.2, rear only toward -0.2, and no hit slowly toward 0.
        switch (nRayHitState)
        {
            case -1:
                {
                    m_fRoadRotX = Mathf.Lerp(m_fRoadRotX, -0.2f, 0.05f);
                    m_fOnFlying += fDelta;
                    break;
                }
            case 1:
                {
                    m_fRoadRotX = Mathf.Lerp(m_fRoadRotX, 0.2f, 0.05f);
                    m_fOnFlying += fDelta;
                    break;
                }
            case 0:
                {
                    m_fRoadRotX = Mathf.Lerp(m_fRoadRotX, 0.0f, 0.001f);
                    m_fOnFlying += fDelta;
                    break;
                }
            case 2:
                {
                    // Pitch comes from the rear-to-front hit vector in kart space: a rise of 0.1
                    // over 2 along z gives -atan(0.05), about -0.05 radians. A rise under 0.001
                    // skips the division and eases to 0.
                    Vector3 vGO = frontHit.point - rearHit.point;
                    Vector3 vLGO = transform.InverseTransformDirection(vGO);
                    if (vLGO.y > -0.001f && vLGO.y < 0.001f)
                    {
                        m_fRoadRotX = Mathf.Lerp(m_fRoadRotX, 0.0f, 0.05f);
                    }
                    else
                    {
                        float fRot = -Mathf.Atan(vLGO.y / vLGO.z);
                        m_fRoadRotX = Mathf.Lerp(m_fRoadRotX, fRot, 0.175f);
                    }

                    // Landing fires once, with the full airtime, when both rays hit after a long
                    // enough flight.
                    if (m_fOnFlying > g_fMinFlyTime)
                    {
                        onLanding(m_fOnFlying);
                    }
                    m_fOnFlying = 0.0f;
                    break;
                }
            default:
                {
                    break;
                }
        }

        if (IsFlying())
        {
            OnFlying(m_fOnFlying);
        }
    }

    /// <summary>
    /// Teleports the kart. An open flight ends with onLanding, the physics transform and the model
    /// are both set, and pitch comes straight from the rays, staying 0 unless both hit.
    /// </summary>
    override public void SetTransform(Vector3 pos, Quaternion rot)
    {
        if (m_fOnFlying > g_fMinFlyTime)
        {
            onLanding(m_fOnFlying);
        }
        m_fOnFlying = 0.0f;

        transform.position = pos;
        transform.rotation = rot;
        m_gmKart.transform.position = pos;
        m_gmKart.transform.rotation = rot;

        // calc rotation.x on current road:
        RaycastHit frontHit; RaycastHit rearHit;
        int nRayHitState;

        rayCastDown(out frontHit, out rearHit, out nRayHitState);
        switch (nRayHitState)
        {
            case -1:
                {
                    m_fRoadRotX = 0.0f;
                    break;
                }
            case 1:
                {
                    m_fRoadRotX = 0.0f;
                    break;
                }
            case 0:
                {
                    m_fRoadRotX = 0.0f;
                    break;
                }
            case 2:
                {
                    Vector3 vGO = frontHit.point - rearHit.point;
                    Vector3 vLGO = transform.InverseTransformDirection(vGO);
                    if (vLGO.y > -0.001f && vLGO.y < 0.001f)
                    {
                        m_fRoadRotX = 0.0f;
                    }
                    else
                    {
                        m_fRoadRotX = -Mathf.Atan(vLGO.y / vLGO.z);
                    }
                    m_fOnFlying = 0.0f;
                    break;
                }
            default:
                {
                    break;
                }
        }
        Quaternion shadowRot = Quaternion.identity;
        updateKartShadow(ref shadowRot);
    }

    override public void GetRealTransform(out Quaternion realQuat, out Vector3 realPos)
    {
        realQuat = transform.rotation;
        realPos = transform.position;
    }

    override public int CompareRanking(IKartObj rhs)
    {
        // rhs must be a KartController or the cast throws. Order is waypoints crossed plus the
        // index fraction.
        KartController rhsKart = (KartController)rhs;
        return m_fRankIndex.CompareTo(rhsKart.m_fRankIndex);
    }
    override public void ColliderOnWPCrossed(RoadInfo.WPInfo[] pByroad, int nWPIndex)
    {
        base.ColliderOnWPCrossed(pByroad, nWPIndex);
        if (g_nRaceState != raceState.Waiting)
        {
            ++m_fRankIndex;
        }
    }

    /// <summary>
    /// Clears each slot before finalizing its effect, with no slot-0 refill, and returns 1.
    /// OnDestroy calls it.
    /// </summary>
    override public int ColliderFinalize()
    {
        {
            KartEffects.IEffect pEffect;
            for (int nEffectIndex = 0, nMax = m_pEffects.Length; nEffectIndex < nMax; ++nEffectIndex)
            {
                pEffect = m_pEffects[nEffectIndex];
                if (pEffect == null)
                {
                    continue;
                }
                m_pEffects[nEffectIndex] = null;
                pEffect.EffFinalize();
            }
        }
        return 1;
    }

    void OnDestroy()
    {
        this.ColliderFinalize();
    }

	/// <summary>
	/// Controller hits and trigger entries both reach onContact; triggers pass a null hit.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit) {
        this.onContact(hit.collider, hit);
	}

    public virtual void OnTriggerEnter(Collider other)
    {
        this.onContact(other, null);
    }
    void OnTriggerExit(Collider other) {

    }
    void OnTriggerStay(Collider other) {

    }
}
