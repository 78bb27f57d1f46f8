/*
 * Defines the base kart type shared by player and NPC karts: physics size constants, the kart id
 * ranges and wheel paths, plus collision layer values. It also tracks the current waypoint branch
 * and index. Subclasses override the collider, transform, ranking and command hooks, which here do
 * nothing or return defaults. Waypoint tracking is set by ColliderInitialize and updated by
 * ColliderOnWPCrossed. KartRankSorter hands ordering to CompareRanking so arrays of karts can be
 * sorted by rank.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class IKartObj : MonoBehaviour, IMyObj 
{
    /* static const props */
    public const float g_fMaxMaxSpeed = 155.0f;
    public const float g_fBaseSpeed = 22.5f;
    public const float g_fMinFlyTime = 0.4f;
    public const float g_fPhyKartWidth = 1.3f;
    public const float g_fPhyKartHeight = 1.5f;
    public const float g_fPhyKartLength = 2.3f;

    public  const int   g_nMaxNpcKartId = 32;       //只有id为[0-32)的npc车会与player碰撞发出撞车事件
    public  const int   g_nPoliceKartBaseId = 64;
    public  const int   g_nReverseKartBaseId = 96;
    public  const int   g_nTroubleKartBaseId = 128;

    public static readonly string[] g_strWheelId = new string[]
    {
        "CarBody/NormalCar/Wheel_front_Right",
        "CarBody/NormalCar/Wheel_front_Left",
        "CarBody/NormalCar/Wheel_back_Right",
        "CarBody/NormalCar/Wheel_back_Left"
    };
    /// <summary>
    /// Shifted into a bitmask for raycast filtering, while the kart layer below is kept as a raw
    /// layer index.
    /// </summary>
    public static readonly int g_nLayerMask_RoadOnly = 1 << LayerMask.NameToLayer("CALTEFEN_RoadOnly");
	public static readonly int g_nLayerIndex_KartOnly = LayerMask.NameToLayer("CALTEFEN_KartOnly");

    /* Public interface */
    [HideInInspector]                           //车辆所属玩家唯一ID
    public readonly int m_nKartIndex;

    //item ctrl
    [HideInInspector]
    public RoadInfo.WPInfo[] pCurrentBranch;
    /// <summary>
    /// Starts at -1, so getCurrentWayPt needs ColliderInitialize to run first.
    /// </summary>
    [HideInInspector]
    public int nCurrentWPIndexInBranch = -1;

    /* Should be implement by sub class */
    public virtual int ColliderFinalize() { return -1; }

    /// <summary>
    /// Subclasses that override this should keep setting the branch and index, because the waypoint
    /// helpers and mode handlers read them.
    /// </summary>
    public virtual void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig) 
    {
        pCurrentBranch = pByroad;
        nCurrentWPIndexInBranch = nWPIndex;
    }
    public virtual void ColliderOnWPCrossed(RoadInfo.WPInfo[] pByroad, int nWPIndex) 
    {
        pCurrentBranch = pByroad;
        nCurrentWPIndexInBranch = nWPIndex;
    }

    public virtual void ColliderUpdate(float fDelta) { ; }
    public virtual void ColliderFixedUpdate(float fDelta) { ; }

    /* Get current transform, no prediction, used for Character.Controller(UpperBody move by itself) */
    public virtual void GetRealTransform(out Quaternion realQuat, out Vector3 realPos)
    {
        realQuat = Quaternion.identity;
        realPos = Vector3.zero;
    }
    /* Move */
    public virtual void SetTransform(Vector3 pos, Quaternion rot) { ; }
    /* Rank */
    public virtual int CompareRanking(IKartObj pRhs) { return 0; }
    /* AI */
    public RoadInfo.WPInfo getCurrentWayPt()
    {
        return pCurrentBranch[nCurrentWPIndexInBranch];
    }
    public RoadInfo.WPInfo getForwardWayPt(int nForwardCnt)
    {
        // Returns null when the look-ahead runs past the branch end, e.g. index 8 plus 3 on a
        // 10-point branch.
        int nFwdWpIndex = nCurrentWPIndexInBranch + nForwardCnt;
        if (nFwdWpIndex < pCurrentBranch.Length)
        {
            return pCurrentBranch[nFwdWpIndex];
        }
        return null;
    }
    //cmd ctrl
    public virtual int RunCommand(objCmd cmd, ref cmdData dt) { return 0; }
    //hard code
	public void ForceSetID(int nID)
	{
        System.Type type = typeof(IKartObj);
        // Reflection writes the readonly id after construction, which ordinary assignment cannot
        // do.
        FieldInfo field = type.GetField("m_nKartIndex", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance); 
        field.SetValue(this, nID);
    }
}


/* ranking helper */
public class KartRankSorter : IComparer<IKartObj>
{
    /// <summary>
    /// Ordering comes entirely from the subclass's CompareRanking; the base version reports every
    /// pair as equal.
    /// </summary>
    public int Compare(IKartObj x, IKartObj y)
    {
        return x.CompareRanking(y);
    }
}
