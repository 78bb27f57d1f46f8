/*
 * Contract for kart logic that is advanced by a time step fDelta.
 */
using UnityEngine;

public interface AIKartLogic
{
    void UpdateDelta(float fDelta);
}
