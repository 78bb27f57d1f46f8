using UnityEngine;
using System;

/// <summary>
/// Rules of one race. RoadInfo calls the hooks through this type; the defaults do nothing, so a
/// mode overrides only the hooks its rules need. The factories pick the handler for the level being
/// raced and make the extra cars (trouble, oncoming, police) that RoadInfo then places.
/// </summary>
public class GmEvtHandler
{
    public virtual IKartObj[] CreateRacers() { return null; }
    public virtual float GetTime() { return 0; }
    public virtual IKartObj[] GetRankedRacers() { return null; }
    public virtual int GetPlayerLapCnt() { return 0; }
    /// <summary>
    /// Full health where a mode keeps none; the HUD shows it as a full bar.
    /// </summary>
    public virtual float GetRacerHP(int nRacerID) { return 1; }
    public virtual int GetCheckPointCnt() { return 0; }

    public virtual void OnRaceBegin(IKartObj[] racers) { }
    public virtual void OnRacerInitialized(IKartObj[] racers, RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj) { }
    public virtual void OnPlayerPassingWayPoint(IKartObj player) { }
    public virtual void OnRacerPositionUpdate(float fDelta, IKartObj[] racers) { }
    public virtual void OnKartContactKart(IKartObj pA, IKartObj pB, ref Vector3 ptOnA, IntPtr ptr) { }
    public virtual void OnPlayerContactRail(IKartObj player, ref Vector3 ptPlayerLocal, IntPtr ptr) { }
    public virtual int RunCommand(objCmd nCmd, ref cmdData dt) { return 0; }

    /// <summary>
    /// Level type 0 is the career (LevelEnsure.gameMode 0 normal, 1 expert), 1 the daily
    /// invitations, 2 the world and team championships; the mode inside each follows the result
    /// checks of WinGameOverUI.
    /// </summary>
    public static GmEvtHandler CreateEvtHandler(int nPlayerIndex)
    {
        LevelData level = LevelEnsure.levelData;
        switch (level.LevelType)
        {
            case 0:
                if (LevelEnsure.gameMode == 1)
                {
                    switch (level.expertGameMode)
                    {
                        case 0: return new SurviveMode2EvtHandler();        //胜者为王: hp
                        case 1: return new SurviveMode3EvtHandler();        //过载狂飙
                        case 2: return new GhostModeEvtHandler();           //幽灵暗战
                    }
                    break;
                }
                switch (level.GameMode)
                {
                    case 2: return new CheckPtMode2EvtHandler();            //限时赛
                    case 3: return new ChaseMode2EvtHandler();              //追击赛
                    case 4: return new EliminationModeEvtHandler();         //末位淘汰赛
                }
                break;
            case 1:
                switch (level.GameMode)
                {
                    case 1: return new CoinModeEvtHandler();                //赏金赛
                    case 2: return new GhostModeEvtHandler();               //幽灵赛
                    case 3: return new CheckPtMode2EvtHandler();            //警车追逐赛
                }
                break;
            case 2:
                return new GhostMode2EvtHandler();                          //锦标赛
        }
        return new RankedMode2EvtHandler();                                 //排位赛
    }

    /// <summary>
    /// Trouble cars drive the player's way from kart index 128 (IKartObj.g_nTroubleKartBaseId).
    /// </summary>
    public static IKartObj[] CreateTroubleKart(int[] npcIds)
    {
        IKartObj[] karts = new IKartObj[npcIds.Length];
        GameObject parent = new GameObject("troublekarts");
        for (int i = 0; i < karts.Length; i++)
        {
            karts[i] = BaseEvtHandler2.createKart<NpcController5>(BaseEvtHandler2.findKartModel(npcIds[i]), "WMZ_AI2", IKartObj.g_nTroubleKartBaseId + i, parent);
        }
        return karts;
    }

    /// <summary>
    /// Oncoming cars from kart index 96 (IKartObj.g_nReverseKartBaseId).
    /// </summary>
    public static IKartObj[] CreateReverseKart(int[] npcIds)
    {
        IKartObj[] karts = new IKartObj[npcIds.Length];
        GameObject parent = new GameObject("reversekarts");
        for (int i = 0; i < karts.Length; i++)
        {
            karts[i] = BaseEvtHandler2.createKart<NpcController3>(BaseEvtHandler2.findKartModel(npcIds[i]), "WMZ_AI2", IKartObj.g_nReverseKartBaseId + i, parent);
        }
        return karts;
    }

    /// <summary>
    /// Police cars from kart index 64 (IKartObj.g_nPoliceKartBaseId); the track data gives no car,
    /// so they use the player's model.
    /// </summary>
    public static IKartObj[] CreatePolice(int nCount)
    {
        IKartObj[] karts = new IKartObj[nCount];
        GameObject parent = new GameObject("policekarts");
        int nCarId = LevelEnsure._userCarData.getCarDataMessage().id;
        for (int i = 0; i < karts.Length; i++)
        {
            karts[i] = BaseEvtHandler2.createKart<PoliceController>(BaseEvtHandler2.findKartModel(nCarId), "WMZ_Police", IKartObj.g_nPoliceKartBaseId + i, parent);
        }
        return karts;
    }
}
