using UnityEngine;


/// <summary>
/// 导航信息,用于定点于那条路和分叉编号
/// </summary>
public struct CircuitData
{
    
    /// <summary>
    /// 主线的索引
    /// </summary>
    public int m_nInitWpIndex;
    /// <summary>
    /// 获取金币线
    /// </summary>
    public WayPointID[] m_pGold;
    /// <summary>
    /// Waypoints for the nitro line, kept in the same form as the gold and accelerator lines.
    /// </summary>
    public WayPointID[] m_pNitro;
    /// <summary>
    /// 加速线
    /// </summary>
    public WayPointID[] m_pAccelerator;

    /// <summary>
    /// Gets the default.
    /// </summary>
    /// <returns>The default.</returns>
    public static CircuitData GetDefault() { 
        // Every field is set before the struct is returned; null arrays mean the track has no such
        // line.
        CircuitData data;
        data.m_nInitWpIndex = 0;
        data.m_pAccelerator = null;
        data.m_pGold        = null;
        data.m_pNitro       = null;
        return data;
    }
}

/// <summary>
/// Particular position message for this Round
/// </summary>
public struct WayPointID
{
    /// <summary>
    /// AI的运行路线类型
    /// </summary>
    public readonly int nRoadIndex;
    /// <summary>
    /// AI的运行的具体路线
    /// </summary>
    [Range(0, 1)]
    public readonly int nBranchID;
    /// <summary>
    /// AI的运行的具体路线的路标号
    /// </summary>
    public readonly int nWayPtIndex;

    public WayPointID(int nIndexRoad ,int nIDBranch, int nIndexWayPt)
    {
        nRoadIndex = nIndexRoad;
        nBranchID  = nIDBranch;
        nWayPtIndex = nIndexWayPt;
    }
};
