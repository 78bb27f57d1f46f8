using UnityEngine;

/// <summary>
/// 转向结构
/// </summary>
public struct SteerArg
{
    /// <summary>
    /// pfnsBeginDrift 的函数指针
    /// </summary>
    /// <param name="fSteer">当前steer的大小.</param>
    public delegate void pfnBeginDrift(float fSteer, ref SteerArg arg);

    /// <summary>
    /// pfnsEndDrift 的函数指针
    /// </summary>
    /// <param name="fSteer">FSTEER.</param>
    public delegate void pfnEndDrift(float fSteer, ref SteerArg arg);

    /// <summary>
    /// pfnsAccumulateDrift 的函数指针
    /// </summary>
    /// <param name="fSteer">当前的steer.</param>
    /// <param name="arg">Arg.</param>
    /// <param name="fDelta">帧时间.</param>
    public delegate void pfnAccumulateDrift(float fSteer, ref SteerArg arg, float fDelta);

    public Transform m_pTrnPhy;

    public IKartObj m_pController;

    /// <summary>
    /// 转向角度变化的速率
    /// </summary>
    public float m_fAnglevelocity;

    /// <summary>
    /// 最大的转向角度
    /// </summary>
    public float m_fMaxSteerAngle;

    /// <summary>
    /// 横向的速度,模拟车的漂逸
    /// </summary>
    public float m_fHorizontalMove;

    public float m_fSteerSensitivity;

    public pfnBeginDrift m_pfnBeginDrift;
    public pfnEndDrift m_pfnEndDrift;
    public pfnAccumulateDrift m_pfnAccumulateDrift;

    /// <summary>
    /// 配置的是AI
    /// </summary>
    /// <param name="trnPhy">Transform of phy.</param>
    /// <param name="pKart">Particular ai about the way point</param>
    public void SetArgAI(Transform trnPhy, IKartObj pKart)
    {
        // AI karts get no drift callbacks, so drift hooks stay null for them.
        m_fAnglevelocity = 2.8f;
        m_fMaxSteerAngle = 18.99f;
        m_fHorizontalMove = 0.0f;
        m_pTrnPhy = trnPhy;
        m_pController = pKart;

        m_pfnBeginDrift = null;
        m_pfnEndDrift = null;
        m_pfnAccumulateDrift = null;
    }

    /// <summary>
    /// 配置的normal的方式 
    /// </summary>
    /// <param name="trnPhy">Physic Transform.</param>
    /// <param name="pKart">Kart.</param>
    /// <param name="fMxAngle">Max Steer Angle.</param>
    /// <param name="fSensitivity">Sensitivity(敏感度).</param>
    public void SetButtonNormal(Transform trnPhy, IKartObj pKart, float fMxAngle, float fSensitivity)
    {
        m_fSteerSensitivity = fSensitivity;
        m_fAnglevelocity = 3.2f;
        m_fMaxSteerAngle = fMxAngle;
        m_fHorizontalMove = 0.0f;
        m_pTrnPhy = trnPhy;
        m_pController = pKart;
    }

    public void SetGravityNormal(Transform trnPhy, IKartObj pKart, float fMxAngle, float fSensitivity)
    {
        m_fSteerSensitivity = fSensitivity;
        m_fAnglevelocity = 2.8f;
        m_fMaxSteerAngle = fMxAngle;
        m_fHorizontalMove = 0.0f;
        m_pTrnPhy = trnPhy;
        m_pController = pKart;
    }

    /// <summary>
    /// Sets the button drift.
    /// </summary>
    /// <param name="trnPhy">Physic Transform.</param>
    /// <param name="pKart">IKart*.</param>
    /// <param name="fMxAngle">Max Steer Angle.</param>
    /// <param name="fSensitivity">Sensitivity.</param>
    public void SetButtonDrift(Transform trnPhy, IKartObj pKart, float fMxAngle, float fSensitivity)
    {
        
        m_fSteerSensitivity = fSensitivity;

        m_fAnglevelocity = 4.8f;
        m_fMaxSteerAngle = fMxAngle;
        m_fHorizontalMove = 0.0f;
        m_pTrnPhy = trnPhy;
        m_pController = pKart;
    }

    public void SetGravityDrift(Transform trnPhy, IKartObj pKart, float fMxAngle, float fSensitivity)
    {
        
        m_fSteerSensitivity = fSensitivity;

        m_fAnglevelocity = 4.2f;
        m_fMaxSteerAngle = fMxAngle;
        m_fHorizontalMove = 0f;
        m_pTrnPhy = trnPhy;
        m_pController = pKart;
    }
};

/// <summary>
/// 转向控制器
/// </summary>
/// <remarks>
/// <p>
/// 由于转向包含的因素内容过多，因此是通过策略模式进行转向的逻辑管理。
/// </p>
/// </remarks>
public class SteerCtrl
{

    /// <summary>
    /// 正常的转向参数索引
    /// </summary>
    public const int nArgIndexNormal = 0;

    /// <summary>
    /// 漂移时的转向参数索引
    /// </summary>
    public const int nArgIndexDrift = 1;
    /// <summary>
    /// Offset from the physics body to the visible model, added every frame when the model is
    /// placed.
    /// </summary>
    public static readonly Vector3 g_vPhy2ModAddPos = new Vector3(0f, 0.06f, 0f);

    /// <summary>
    /// 基础速度, 这是以微克变身单的速度为对比值得来的。
    /// </summary>
    public const float g_fBaseSpeed = 30f;
    
    /// <summary>
    /// Trial yaw of 7.5 degrees used to test whether a further turn would move the kart away from
    /// the waypoint direction.
    /// </summary>
    protected static readonly Quaternion g_qRotRight = Quaternion.Euler(0f,7.5f,0f);
    protected static readonly Quaternion g_qRotLeft = Quaternion.Euler(0f,-7.5f,0f);

    /// <summary>
    /// Gets the degreeZX of two vectors.
    /// </summary>
    /// <returns>The degreeZX.</returns>
    /// <param name="a">参数a.</param>
    /// <param name="b">参数b.</param>
    public static float degreeZX(ref Vector3 a, ref Vector3 b)
    {
        // Angle only in the ground plane (x and z), unsigned, from 0 to 180 degrees; height
        // differences are ignored.
        return Vector2.Angle(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
    }

    /// <summary>
    /// 函数配置，转向限制，如果附加变换后的正方向超出设置范围，那么限制其转移。
    /// 如果更加转移后的正方向变得更糟了，那么限制其转向，反之允许操作。
    /// </summary>
    /// <returns><c>true</c>, if steer was restricted, <c>false</c> otherwise.</returns>
    /// <param name="addRot">Add rot.</param>
    /// <param name="fMaxSteerAngle">Max steer angle.</param>
    /// <param name="trnPhy">Particular Transform of physical.</param>
    /// <param name="pController">Particular kart information about its way land.</param>
    public static bool restrictSteer(ref Quaternion addRot, float fMaxSteerAngle
        , Transform trnPhy, IKartObj pController)
    {
        RoadInfo.WPInfo wp = pController.getCurrentWayPt();
        
        Vector3 vFwd = trnPhy.forward;
        Vector3 vDir = wp.direction;

        float fCurDegree = SteerCtrl.degreeZX(ref vFwd, ref vDir);

        // The angle from degreeZX is never negative, so this first branch is the one that can
        // restrict the turn.
        if (fCurDegree > fMaxSteerAngle)
        {
            Vector3 vAdd = addRot * vFwd;
            float fNewDegree = SteerCtrl.degreeZX(ref vAdd, ref vDir);

            // Past the limit, a rotation is refused only when it would widen the gap to the
            // waypoint direction; turning back toward it is always allowed.
            if (fNewDegree > fCurDegree)
            {
                return true;
            }
        }
        else if (fCurDegree < -fMaxSteerAngle)
        {
            Vector3 vAdd = addRot * vFwd;
            float fNewDegree = SteerCtrl.degreeZX(ref vAdd, ref vDir);

            if (fNewDegree < fCurDegree)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 移动物理轮子
    /// </summary>
    /// <param name="arg">Argument(参数).</param>
    /// <param name="velocity">刚体的属性.</param>
    /// <param name="fSteer">导向的大小.</param>
    /// <param name="fDelta">帧时间.</param>
    public virtual void MovePhy(SteerArg[] arg, ref Vector3 velocity, float fSteer, float fDelta, bool bDrift)
    {}

    /// <summary>
    /// 更新模型轮子的朝向
    /// </summary>
    /// <param name="arg">Argument(参数).</param>
    /// <param name="velocity">刚体的属性.</param>
    /// <param name="trnMod">皮肤模型.</param>
    /// <param name="fSteer">导向的大小.</param>
    /// <param name="fDelta">帧时间.</param>
    public virtual void UpdateMod(SteerArg[] arg, ref Vector3 velocity, Transform trnMod,
                        float fSteer, float fDelta, out Quaternion addRot)
    {
        addRot = Quaternion.identity;
    }

    /// <summary>
    /// 清除状态
    /// </summary>
    public virtual void ClearState() { }

    /// <summary>
    /// 重置帧时间
    /// </summary>
    /// <param name="fDelta">帧时间.</param>
    protected void resetDelta(ref float fDelta)
    {
        // Scales frame time so a 40 fps frame (0.025 s) becomes 1.0; tuning constants elsewhere
        // are per such frame.
        fDelta *= 40f;
    }
};
