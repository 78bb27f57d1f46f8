/*
 * Holds a police kart's waypoint id together with position and rotation vectors. The
 * three-argument constructor places the waypoint on road 0, branch 0.
 */
using UnityEngine;

public struct PoliceKartInfo
{
    public WayPointID    wayPoint;
    public       Vector3 position;
    public       Vector3 rotation;

    public PoliceKartInfo(int nWPtIndex, Vector3 pos, Vector3 rot)
    {
        wayPoint     = new WayPointID(0, 0, nWPtIndex);
        position     = pos;
        rotation     = rot;
    }

    public PoliceKartInfo(int nRoadIndex, int nBranchID, int nWPtIndex, Vector3 pos, Vector3 rot)
    {
        wayPoint     = new WayPointID(nRoadIndex, nBranchID, nWPtIndex);
        position     = pos;
        rotation     = rot;
    }
};
