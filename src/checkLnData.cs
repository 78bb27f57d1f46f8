using UnityEngine;

/// <summary>
/// A check line across the road at one waypoint. The lines of one race share a record of the
/// player's waypoint before and at the latest passing, so Equals(kart) is true only in the step in
/// which the kart goes over the line, once per lap.
/// </summary>
public class checkLnData
{
    protected class KartTrack
    {
        public RoadInfo.WPInfo[] pBranch;
        public int nPrevIndex;
        public int nIndex;
    }

    /// <summary>
    /// Time added when the line is passed (checkpoint races), 0 otherwise.
    /// </summary>
    public float fData;

    protected RoadInfo.WPInfo[] m_pBranch;
    protected int m_nWayPtIndex;
    protected int m_nIndex;
    protected KartTrack m_pTrack;

    public checkLnData(RoadInfo.BranchInfo[] road, int nRoadIndex, int nBranchID, int nWayPtIndex, float fExtra, int nIndex)
    {
        // As RoadInfo.GetWayPointInfo: branch1 where asked for and present, else branch0.
        m_pBranch = (nBranchID > 0 && road[nRoadIndex].branch1 != null) ? road[nRoadIndex].branch1 : road[nRoadIndex].branch0;
        m_nWayPtIndex = nWayPtIndex;
        fData = fExtra;
        m_nIndex = nIndex;
    }

    public void GetTransform(out Quaternion q, out Vector3 pos)
    {
        RoadInfo.WPInfo wp = m_pBranch[m_nWayPtIndex];
        q = wp.rotation;
        pos = wp.position;
    }

    /// <summary>
    /// True when the waypoint of the line lies after the kart's previous waypoint and at or before
    /// its current one; after a branch change or the jump back to the branch start the range begins
    /// at the branch start.
    /// </summary>
    public bool Equals(IKartObj kart)
    {
        KartTrack t = m_pTrack;
        if (t.pBranch != kart.pCurrentBranch || t.nIndex != kart.nCurrentWPIndexInBranch)
        {
            t.nPrevIndex = (t.pBranch == kart.pCurrentBranch) ? t.nIndex : -1;
            t.pBranch = kart.pCurrentBranch;
            t.nIndex = kart.nCurrentWPIndexInBranch;
        }
        if (m_pBranch != t.pBranch)
            return false;
        int nFrom = (t.nIndex < t.nPrevIndex) ? -1 : t.nPrevIndex;
        return m_nWayPtIndex > nFrom && m_nWayPtIndex <= t.nIndex;
    }

    /// <summary>
    /// Starts the lines at the player: the line at or last behind the player on its branch (the
    /// start line) goes first and the order of the others is kept round the lap. The lines then
    /// count passings from the player's starting waypoint.
    /// </summary>
    public static void arrangeCheckLnArray(ref checkLnData[] allLn, IKartObj player)
    {
        KartTrack track = new KartTrack();
        track.pBranch = player.pCurrentBranch;
        track.nPrevIndex = track.nIndex = player.nCurrentWPIndexInBranch;

        // Lines behind the player come before those ahead; the nearest behind wins, else the
        // farthest ahead, which is the nearest behind round the lap.
        int nFirst = -1;
        for (int i = 0; i < allLn.Length; i++)
        {
            checkLnData ln = allLn[i];
            ln.m_pTrack = track;
            if (ln.m_pBranch != track.pBranch)
                continue;
            bool bBehind = ln.m_nWayPtIndex <= track.nIndex;
            if (nFirst < 0)
            {
                nFirst = i;
                continue;
            }
            bool bFirstBehind = allLn[nFirst].m_nWayPtIndex <= track.nIndex;
            if ((bBehind && !bFirstBehind) || (bBehind == bFirstBehind && ln.m_nWayPtIndex > allLn[nFirst].m_nWayPtIndex))
                nFirst = i;
        }
        if (nFirst <= 0)
            return;

        checkLnData[] arranged = new checkLnData[allLn.Length];
        for (int i = 0; i < allLn.Length; i++)
        {
            arranged[i] = allLn[(nFirst + i) % allLn.Length];
        }
        allLn = arranged;
    }

    /// <summary>
    /// One model on each of the first nCount lines, or none without a model.
    /// </summary>
    public static void loadCheckLnModel(checkLnData[] allLn, GameObject pModel, int nCount, out GameObject[] pMods)
    {
        pMods = new GameObject[nCount];
        if (pModel == null)
            return;
        GameObject parent = new GameObject("checklines");
        for (int i = 0; i < nCount; i++)
        {
            Quaternion q;
            Vector3 pos;
            allLn[i].GetTransform(out q, out pos);
            pMods[i] = (GameObject)Object.Instantiate(pModel, pos, q);
            pMods[i].transform.parent = parent.transform;
        }
    }
}
