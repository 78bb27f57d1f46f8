using UnityEngine;

/// <summary>
/// Shared part of the race rules: building the racers, the start and finish markers, and ending the
/// race through the result screen.
/// </summary>
public class BaseEvtHandler2 : GmEvtHandler
{
    public enum RaceStatus
    {
        Waiting,
        Playing,
        Finished,
    }

    protected GameObject m_pMarkerBegin;
    protected GameObject m_pMarkerOver;

    public override IKartObj[] CreateRacers() { return createKarts2(); }

    /// <summary>
    /// The player and one rival per entry of the level's npcIds.
    /// </summary>
    protected IKartObj[] createKarts2()
    {
        return createRacers<PlayerController, NpcController>(LevelEnsure.levelData.npcIds.Length + 1);
    }

    /// <summary>
    /// Racer 0 is the player in the car chosen for the race; racers 1.. are rivals driving the cars
    /// of npcIds in turn, or the player's car when the level lists none.
    /// </summary>
    protected IKartObj[] createRacers<TPlayer, TNpc>(int nCount) where TPlayer : KartController where TNpc : KartController
    {
        IKartObj[] racers = new IKartObj[nCount];
        GameObject parent = new GameObject("racers");
        int[] npcIds = LevelEnsure.levelData.npcIds;
        int nPlayerCarId = LevelEnsure._userCarData.getCarDataMessage().id;
        racers[0] = createKart<TPlayer>(findKartModel(nPlayerCarId), "WMZ_Player", 0, parent);
        for (int i = 1; i < nCount; i++)
        {
            int nCarId = (npcIds != null && npcIds.Length > 0) ? npcIds[(i - 1) % npcIds.Length] : nPlayerCarId;
            racers[i] = createKart<TNpc>(findKartModel(nCarId), "WMZ_AI", i, parent);
        }
        return racers;
    }

    /// <summary>
    /// A copy of the car model that the level screen brought along under GameInAllCars.
    /// </summary>
    public static GameObject findKartModel(int nCarId)
    {
        CarData car = CarData.getBaseCarDataById(nCarId, 0);
        GameObject model = GameObject.Find(ToolsUtil.GAMEIN_ALLCARS + "/" + car.carName);
        return (GameObject)Object.Instantiate(model);
    }

    /// <summary>
    /// The kart object carries the CharacterController, the tag that contacts go by and the
    /// controller; the model and the shadow follow it in world space, so they are its siblings.
    /// </summary>
    public static T createKart<T>(GameObject model, string tag, int nKartIndex, GameObject parent) where T : KartController
    {
        GameObject go = new GameObject("kart" + nKartIndex);
        go.tag = tag;
        go.transform.parent = parent.transform;
        go.AddComponent<CharacterController>();
        T kart = go.AddComponent<T>();
        kart.ForceSetID(nKartIndex);

        model.SetActive(true);
        model.transform.parent = parent.transform;
        kart.m_gmKart = model;

        GameObject shadow = new GameObject("shadow" + nKartIndex);
        shadow.transform.parent = parent.transform;
        GameObject shadowCar = new GameObject("cheyin");
        shadowCar.AddComponent<MeshRenderer>();
        shadowCar.transform.parent = shadow.transform;
        kart.m_gmShadow = shadow;
        return kart;
    }

    protected GameObject mkRaceMarker(string name, ref Quaternion q, ref Vector3 pos)
    {
        GameObject marker = (GameObject)Object.Instantiate(Resources.Load("GameInCheckPoint/CheckPoint"));
        marker.name = name;
        marker.transform.position = pos;
        marker.transform.rotation = q;
        return marker;
    }

    protected void buildRaceMarker(RoadInfo.WPInfo[] startBranch, int nInitIndex, object obj = null)
    {
        RoadInfo.WPInfo wp = startBranch[nInitIndex];
        m_pMarkerBegin = mkRaceMarker("racemarker_begin", ref wp.rotation, ref wp.position);
    }

    /// <summary>
    /// Puts the finish marker on the given line once the player is one line before it.
    /// </summary>
    protected void replaceRaceMarker_Over(ref Quaternion q, ref Vector3 pos, IKartObj player)
    {
        if (m_pMarkerOver == null)
        {
            m_pMarkerOver = mkRaceMarker("racemarker_over", ref q, ref pos);
        }
        m_pMarkerOver.transform.position = pos;
        m_pMarkerOver.transform.rotation = q;
        m_pMarkerOver.SetActive(true);
    }

    protected void disableAllMarker()
    {
        if (m_pMarkerBegin != null)
            m_pMarkerBegin.SetActive(false);
        if (m_pMarkerOver != null)
            m_pMarkerOver.SetActive(false);
    }

    protected void removeMarker()
    {
        if (m_pMarkerBegin != null)
            Object.Destroy(m_pMarkerBegin);
        if (m_pMarkerOver != null)
            Object.Destroy(m_pMarkerOver);
    }

    /// <summary>
    /// Stops the racers and items, then lets the camera play its end shot, which opens the result
    /// screen (GameInUI.GameOver) when it ends; without a race camera the screen opens at once.
    /// </summary>
    protected void makeGameOver(bool bWin, GameEndData data, AchievementInfo achievement)
    {
        RoadInfo.g_currentRoad.OnGameOver();
        CameraController camera = CameraController.g_pMainCamera;
        if (camera != null)
        {
            camera.isGameOver = true;
            camera.setGameOverCameraMoveInit(bWin, data);
        }
        else
        {
            GameInUI.instance.GameOver(bWin, data, achievement);
        }
    }
}
