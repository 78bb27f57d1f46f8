/*
 * Turns a level's waypoint data into a running race and keeps every kart's place on the track up
 * to date. On Awake it builds the road for the configured level and works out each waypoint's
 * heading and turn angle. It then places fork-entrance triggers between neighbouring segments and
 * creates the racers through a GmEvtHandler. After that it lines them up on a starting grid and
 * adds any police, reverse, trouble karts and pickup items the level asks for. Each physics step
 * moves each kart's waypoint index forward, or backward for reverse karts. Each frame pulls stray
 * NPCs back near the player and tests items against the player. Slot 0 of m_allRacers is treated
 * as the player, and the public methods mostly forward to the event handler or send one command to
 * every kart.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 赛道类，各个赛道数据应该在这里定义；
/// 一个赛道类，一定有一个路面模型，一个物理碰撞模型，一个至多个点模型，不渲染
/// </summary>
public class RoadInfo : MonoBehaviour {
	/// <summary>
	/// Selects which WPCfgX builder Awake uses for roadData; TYPE_NONE and any unlisted value match
	/// no case there, so no road gets built.
	/// </summary>
	public enum LevelCfg{
		TYPE_NONE=0,
		Type_HUAGONGCHANG=1,
		TYPE_SHAMO=2,
		TYPE_HUANGYUAN=3,
		TYPE_KUANGYEDUSHI=4,
		TYPE_BALI=5,
		TYPE_ZHONGGUOFENG=6,
		TYPE_TEST_X1=7,
		TYPE_TaiHu =8,
		TYPE_DiDuDaJie=9
     }

        /// <summary>
        /// Read only once, in Awake, so changing it afterwards has no effect on the road already
        /// built.
        /// </summary>
        public LevelCfg m_roadCfg;

    /// <summary>
    /// A 3 by 3 grid of offsets 3 units apart, centred on the origin. Kart indexes pick from it: a
    /// reverse kart with index 100 gets (100-96)%9 = 4, which is (0,0,0). Trouble karts in Update
    /// index it as m_nKartIndex-128 with no modulo, so only indexes 128 to 136 fit.
    /// </summary>
    private static readonly UnityEngine.Vector3[] g_pKartsResetInitPos =
     {
        new UnityEngine.Vector3(-3, 0, -3),new UnityEngine.Vector3( 0, 0, -3),new UnityEngine.Vector3( 3, 0, -3),
        new UnityEngine.Vector3(-3, 0,  0),new UnityEngine.Vector3( 0, 0,  0),new UnityEngine.Vector3( 3, 0,  0),
        new UnityEngine.Vector3(-3, 0,  3),new UnityEngine.Vector3( 0, 0,  3),new UnityEngine.Vector3( 3, 0,  3)
     };

    /// <summary>
    /// 当前的赛道数据，字段1为赛道的waypoint点，包含左右两侧
    /// 为了计算方便，赛道waypoint间距3m
    /// </summary>
    [HideInInspector]
    public BranchInfo[] roadData;

    /// <summary>
    /// A class rather than a struct, so the branch arrays hold shared references and
    /// initWayPointBranchData can fill in direction, rotation and angleY in place after
    /// construction.
    /// </summary>
    public class WPInfo{
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 direction;
        public float angleY;

        /// <summary>
        /// Only position is set here; rotation stays the all-zero default and direction and angleY
        /// stay zero until initWayPointBranchData runs.
        /// </summary>
        public WPInfo(float x, float y, float z) {
            position.Set(x, y, z);
        }

        /// <summary>
        /// Places a copy of dbgCube at this waypoint's position under pParent so the waypoints can
        /// be seen in the scene.
        /// </summary>
        public void mkDbg(RoadInfo parent,GameObject dbgCube,GameObject pParent) {
            GameObject go = (GameObject)GameObject.Instantiate(dbgCube);
            go.transform.position = this.position;
            go.transform.parent = pParent.transform;
        }
    }

    /// <summary>
    /// 二个waypoint拥有连接关系；branch1可以为null；
    /// </summary>
    public struct BranchInfo {
        /// <summary>
        /// The main waypoint run of a segment; buildForkEntCondition throws if it is null on either
        /// side of a joint.
        /// </summary>
        public WPInfo[] branch0;
        /// <summary>
        /// The alternate run of a split segment, null where the segment has a single lane.
        /// GetByroad and GetForkEntData can return it as null.
        /// </summary>
        public WPInfo[] branch1;
    }

    /// <summary>
    /// The index of the player in m_allRacers. GmEvtHandler gets it on creation, and
    /// GetPlayerRankIndex compares m_nKartIndex against it.
    /// </summary>
    public const int nPlayerIndex = 0;
    /// <summary>
    /// Item bit flags that buildItems tests. getItemType writes the same values as literals, so
    /// 0x02|0x08|0x10 = 0x1A means accelerator, nitro and coin. No flag uses 0x04.
    /// </summary>
    private const int nHasNitroX2 = 0x00000001;
    private const int nHasAccelerator = 0x00000002;
    private const int nHasNitro = 0x00000008;
    private const int nHasCoin = 0x00000010;
    private const int nHasGhostProps = 0x00000020;
    private const int nHasBigtCoin = 0x00000040;
    private const int nHasExtraTimeProps = 0x00000080;
    private const int nHasExtraCoinProps = 0x00000100;

    /// <summary>
    /// Applied through Application.targetFrameRate at the start of Awake.
    /// </summary>
    public const int nTargetFrameRate = 40;

    /// <summary>
    /// Created by buildItems at the end of Awake and set back to null by OnGameOver; Update and
    /// RaceItemAddValue skip item work while it is null.
    /// </summary>
    protected List<KartItem> m_lstItems;

    /// <summary>
    /// Set to the road whose Awake ran last and cleared in OnDestroy, so it is null before a road
    /// wakes and after it is destroyed.
    /// </summary>
    public static RoadInfo g_currentRoad;

    //--------------------------------------------------------------------

    public GmEvtHandler GetGmEvtHandler(){
        // Null until Awake has created the handler.
        return m_pEvtHandler;
    }

	public ParticleEmitter GetContactParticleResource(){
		// Always null, so callers must handle having no particle resource.
		return null;
	}
	public GameObject GetDebugObjResource(){
		return null;
	}

    public float GetRacerHP(int nRacerID) {
        // Every racer-state getter below forwards to the event handler or to a racer in
        // m_allRacers, so they all need Awake to have run.
        return m_pEvtHandler.GetRacerHP(nRacerID);
    }

    public float GetTime(){
		return m_pEvtHandler.GetTime();
	}

	public float GetPlayerNitroCnt(){
		// Casts slot 0 to PlayerController; an InvalidCastException follows if the player slot
		// holds another IKartObj type.
		PlayerController player=(PlayerController)m_allRacers[0];
		return player.GetNitroCnt();
	}

	public float GetPlayerSpeed(){
		PlayerController player=(PlayerController)m_allRacers[0];
		return player.GetSpeed();
	}

	public IKartObj GetRacerById(int nID){
		// nID is a position in m_allRacers, not m_nKartIndex; an out-of-range value throws.
		return m_allRacers[nID];
	}

	public  IKartObj GetPlayer(){
		return m_allRacers[0];
	}

    public IKartObj[] GetRankedRacers() {
        return m_pEvtHandler.GetRankedRacers();
    }

	public int GetPlayerLapCnt(){
		return m_pEvtHandler.GetPlayerLapCnt();
	}

	public int GetCheckPointCnt(){
		return m_pEvtHandler.GetCheckPointCnt();
	}

	public void OnKartContactKart(IKartObj kart1,IKartObj kart2, ref Vector3 ptLocalOnA){
		// Passes IntPtr.Zero as the handler's last argument; the same holds for the rail contact
		// below.
		m_pEvtHandler.OnKartContactKart(kart1, kart2, ref ptLocalOnA,IntPtr.Zero);
	}

	public void OnPlayerContactRail(IKartObj player,ref Vector3 ptPlayerLocal){
		m_pEvtHandler.OnPlayerContactRail(player,ref ptPlayerLocal,IntPtr.Zero);
	}
    public void RaceItemAddValue(float fMultiples) {
        // Does nothing once OnGameOver has cleared the items, so neither items nor racers are
        // told.
        if ( m_lstItems == null)
            return;
        // Items get this command before f1 holds fMultiples; the racers get it only after f1 is
        // set, and only they see the multiplier.
        cmdData cmd = new cmdData(1);
        foreach (KartItem it in m_lstItems) {
            it.RumCmd(ItemCmd.CoinAddValue, ref cmd);
        }
        cmd.f1 = fMultiples;
        foreach (IKartObj k in m_allRacers) {
            k.RunCommand(objCmd.Cmd_RaceItemVAD, ref cmd);
        }
    }

    public void RoadSetEnable(bool enabled) {
        // Returns early when the state is unchanged, so racers never get the same enable or
        // disable twice. Turning the component off also stops Unity calling Update and
        // FixedUpdate.
        if (base.enabled == enabled)
            return;
        base.enabled = enabled;
        // Karts receive 1 for enable and -1 for disable.
        cmdData cmd = new cmdData(enabled ? 1 : -1);
        foreach(IKartObj k in m_allRacers){
            k.RunCommand(objCmd.Cmd_OnEnable, ref cmd);
        }
    }

    public void UpdateControlMod() {
        IKartObj player = m_allRacers[0];
        // Reads the CarControl preference, 1 if never saved, and sends it only to the player.
        cmdData cmd=new cmdData(PlayerPrefs.GetInt("CarControl",1));
        player.RunCommand(objCmd.Cmd_SetCtrlMod, ref cmd);
    }

    public void OnPoliceKartActived(KartController pPolice) {

    }

    public void OnPlayerCloseEnd() {
        // Sends the same close-to-the-end command to every racer, the player included.
        cmdData cmd = new cmdData();
        foreach (IKartObj k in m_allRacers)
            k.RunCommand(objCmd.Cmd_PlayerCloseEnd, ref cmd);
    }
    //********************************************************* end of methods.

    public void UpdateSoundSet() {
        // Each racer re-reads its audio settings; Awake calls this once after the karts are
        // initialised.
        cmdData cmd = cmdData.zero;
        foreach (IKartObj k in m_allRacers)
            k.RunCommand(objCmd.Cmd_UpdateAudioCfg, ref cmd);
    }

    /// <summary>
    /// 分叉出入口参数表生成；生成的原则是从已经建立的分叉二进制数据中抽取。
    /// </summary>
    public bool GetForkEntData(ForkEntrance pEnt,out int nWpIndex,
								out RoadInfo.WPInfo[] pBranch) {
        // Picks branch0 when the entrance's branch index is 0 and branch1 otherwise, which can be
        // null. nWpIndex is always 0 and the result is always true.
        RoadInfo.BranchInfo road = roadData[pEnt.nRoadIndex];
		RoadInfo.WPInfo[] branch=(pEnt.nBranchIndex==0)?road.branch0:road.branch1;
		nWpIndex=0;
        pBranch = branch;
        return true;
    }
    public void StartRace(){
        // Every kart gets the start command first; then the handler gets the whole racer array.
        cmdData cmd = cmdData.zero;
        foreach(IKartObj kart in m_allRacers){
            kart.RunCommand(objCmd.Cmd_OnRaceStart,ref cmd);
        }
        m_pEvtHandler.OnRaceBegin(m_allRacers);
    }

    public void OnGameOver(){
        // Items are finalised and the list is dropped before racers are told, so later Update and
        // RaceItemAddValue calls skip item work.
        if (m_lstItems != null) {
            foreach(KartItem it in m_lstItems){
                it.ItemFinalize();
            }
            m_lstItems.Clear();
            m_lstItems = null;
        }
        cmdData cmd = cmdData.zero;
        foreach(IKartObj kart in m_allRacers){
            kart.RunCommand(objCmd.Cmd_OnRaceOver,ref cmd);
        }
    }

    public AchievementInfo GetPlayerAchievement() {
        // Assumes the player slot holds a PlayerController; the cast throws otherwise.
        PlayerController player = (PlayerController)GetPlayer();
        return player.GetPlayerAchievement();
    }

    public void GetPlayerRankIndex(out int nIndex,out int nCnt) {
        IKartObj[] pRankSrc=m_pEvtHandler.GetRankedRacers();
        // Finds the player's position in the ranked array by kart index.
        for (nIndex = 0;nIndex < pRankSrc.Length; nIndex++ ) {
            if (pRankSrc[nIndex].m_nKartIndex == nPlayerIndex)
                break;
        }
        nCnt = pRankSrc.Length;
        // Turns the position into a count from the end. With 8 ranked racers, a player at index 0
        // gets 8 and one at index 7 gets 1. If the player is not found the loop ends at Length and
        // the result is 0.
        nIndex = nCnt - nIndex;
    }

    public WPInfo[] GetRandomNextBranch(IKartObj car) {
        int flag= UnityEngine.Random.Range(0, 1);
        int nBranch=0;
        // Finds the segment holding the car's current branch, then steps to the next one. With 5
        // segments, a car on segment 4 gets segment 0. A branch found in no segment also ends up
        // at segment 0.
        for (; nBranch < this.roadData.Length; nBranch++) { 
            if (this.roadData[nBranch].branch0 == car.pCurrentBranch ||
                this.roadData[nBranch].branch1 == car.pCurrentBranch) {
                break;
            }
        }
        ++nBranch;
        if(nBranch>=this.roadData.Length){
            nBranch = 0;
        }

        RoadInfo.BranchInfo branchInfo = this.roadData[nBranch];
        // branch1 is returned only when flag is positive and the segment has one; otherwise the
        // next segment's branch0 is returned.
        if (flag > 0 && branchInfo.branch1!=null) {
            return branchInfo.branch1;
        }
        return branchInfo.branch0;
    }

    //********************************************************* end of interface.

    /// <summary>
    /// 配置道具类型
    /// </summary>
    /// <returns>The item type.</returns>
    protected int getItemType() {


        // The item flags depend on LevelType and then on gameMode, GameMode or expertGameMode, and
        // any combination not listed leaves 0, so buildItems builds nothing. For example LevelType
        // 1 with GameMode 1 gives 0x5A: accelerator, nitro, coin and big coin.
        int nItemType = 0;
        switch (LevelEnsure.levelData.LevelType) {
            case 0://训练赛，危机传驰
                if (LevelEnsure.gameMode == 0) {
                    switch (LevelEnsure.levelData.GameMode) {
                        case 1://playing
                            nItemType = (0x02 | 0x08 | 0x10);
                            break;
                        case 2://testing
                            nItemType = (0x02 | 0x08 | 0x10);
                            break;
                        case 3://timebestrecord
                            nItemType = (0x02 | 0x08 | 0x10);
                            break;
                        case 4://freemode
                            nItemType = (0x02 | 0x08 | 0x10);
                            break;
                    }
                }
                else if (LevelEnsure.gameMode == 1) {//危机传驰
                    switch (LevelEnsure.levelData.expertGameMode) {
                        case 0:
                            nItemType = (0x02 | 0x08 | 0x10);
                            break;
                        case 1:
                            nItemType = (0x02 | 0x08 | 0x10);
                            break;
                        case 2:
                            // 0x01|0x10|0x20 selects double nitro, coin and ghost items.
                            nItemType = (0x01 | 0x10 | 0x20);
                            break;
                    }
                }
                break;
            case 1://限时赛
                switch (LevelEnsure.levelData.GameMode) {
                    case 1:
                        nItemType = (0x02 | 0x08 | 0x10 | 0x40);
                        break;
                    case 2:
                        nItemType = (0x01 | 0x10 | 0x20);
                        break;
                    case 3:
                        nItemType = (0x02 | 0x08 | 0x10);
                        break;
                    default:
                        nItemType = 0;
                        break;
                }
                break;
            case 2: //车辆超越
                // 0x01|0x20|0x80|0x100 = 0x1A1: double nitro, ghost, extra time and extra coin
                // items.
                nItemType = (0x01 | 0x20 | 0x80 | 0x100);
                break;
            default:
                break;
        }
        return nItemType;
    }

    protected void buildItems() {
        int nType = getItemType();
        // A new list replaces any earlier one. posAdded is one 100-entry buffer passed to every
        // builder call below.
        m_lstItems = new List<KartItem>();
        Vector3[] posAdded = new Vector3[100];
        WayPointID[] ptIDs;
        int[] branchIndexes;
        if ((nType & nHasNitroX2) > 0) {
            // Double-nitro items are built only when expertGameMode is 1, even when the flag is
            // set.
            LevelEnsure.GetNitroData(out ptIDs, out branchIndexes);
            if (LevelEnsure.levelData.expertGameMode == 1) {
                ItemArrangement.BuildItem_NitroX2(ptIDs, this.roadData,
                                                  m_lstItems, posAdded);
            }
        }
        if ((nType & nHasAccelerator) > 0) {
            // A null waypoint list skips accelerators.
            ptIDs = LevelEnsure.getAccelertingWayPointIDs();
            if (ptIDs != null)
                ItemArrangement.BuildItem_Accelerator(ptIDs, this.roadData,
                                                      m_lstItems, posAdded);
        }
        // The && short-circuits, so each data getter runs only when its flag is set, and a false
        // result skips that builder.
        if ((nType & nHasNitro) > 0 && LevelEnsure.GetNitroData(out ptIDs, out branchIndexes)) {
            ItemArrangement.BuildItem_Nitro(ptIDs, this.roadData, branchIndexes,
                                                      m_lstItems, posAdded);
        }
        if ((nType & nHasCoin) > 0 && LevelEnsure.GetCoinData(out ptIDs, out branchIndexes)) {
            ItemArrangement.BuildItem_Coin(ptIDs, this.roadData,branchIndexes,
                                                      m_lstItems, posAdded);
        }
        if ((nType & nHasGhostProps) > 0 && LevelEnsure.GetGhostPropsData(out ptIDs, out branchIndexes)) {
            ItemArrangement.BuildItem_GhostNitro(ptIDs, this.roadData, branchIndexes,
                                                      m_lstItems, posAdded);
        }
        if ((nType & nHasBigtCoin) > 0 && LevelEnsure.GeBigtCoinData(out ptIDs, out branchIndexes)) {
            // Big coins use the same builder as coins, fed with the big-coin waypoint data.
            ItemArrangement.BuildItem_Coin(ptIDs, this.roadData, branchIndexes,
                                                      m_lstItems, posAdded);
        }
        if ((nType & nHasExtraTimeProps) > 0 && LevelEnsure.GetExtraTimePropsData(out ptIDs)) {
            ItemArrangement.BuildItem_BonusTime(ptIDs, this.roadData, 
                                                      m_lstItems, posAdded);
        }
        if ((nType & nHasExtraCoinProps) > 0 && LevelEnsure.GetExtraCoinPropsData(out ptIDs)) {
            ItemArrangement.BuildItem_BonusPoint(ptIDs, this.roadData, 
                                                      m_lstItems, posAdded);
        }
    }

    /// <summary>
    /// 很重要的一个算法，每一个waypoint的方向和"下一个waypoint的方向”的夹角;
    /// </summary>
    void initWayPointData() {
        // Both branches of every segment are processed and null ones are skipped; each branch
        // needs at least two waypoints.
        for (int nAll = 0; nAll < roadData.Length; nAll++) {
            if (roadData[nAll].branch0 != null) {
                initWayPointBranchData(roadData[nAll].branch0);
            }
            if (roadData[nAll].branch1 != null) {
                initWayPointBranchData(roadData[nAll].branch1);
            }
        }
    }

    /// <summary>
    /// Direction is the unnormalised vector to the next waypoint, so its length is the spacing.
    /// angleY is the unsigned XZ angle in degrees between a waypoint's direction and the next
    /// one's. For example (0,0,3) followed by (3,0,3) gives 45.
    /// </summary>
    void initWayPointBranchData(WPInfo[] pBranch) {

        // 方向
        for (int i = 0; i < pBranch.Length - 1; i++) {
            WPInfo pWP = pBranch[i];
            WPInfo pWPNext = pBranch[i + 1];
            pWP.direction = pWPNext.position - pWP.position;
            pWP.rotation = Quaternion.LookRotation(pWP.direction);
        }

        // The last waypoint reuses the vector from the one before it, so it ends up with the same
        // direction as the second-last waypoint.
        WPInfo pWpLast = pBranch[pBranch.Length - 1];
        WPInfo pWpLastFront = pBranch[pBranch.Length - 2];
        pWpLast.direction = pWpLast.position - pWpLastFront.position;
        pWpLast.rotation = Quaternion.LookRotation(pWpLast.direction);

        for (int i = 0; i < pBranch.Length - 1; i++) {
            WPInfo pWP = pBranch[i];
            WPInfo pWPNext = pBranch[i + 1];
            pWP.angleY = Vector2.Angle(new Vector2(pWP.direction.x, pWP.direction.z), new Vector2(pWPNext.direction.x, pWPNext.direction.z));
            // Angles under 0.05 degrees are snapped to 0 so near-straight stretches count as
            // straight.
            if (pWP.angleY < 0.05f)
                pWP.angleY = 0;
        }

        WPInfo pWPLast = pBranch[pBranch.Length - 1];
        WPInfo pWPLastFront = pBranch[pBranch.Length - 2];
        // The last waypoint's direction equals the second-last one's, so this angle is always 0.
        pWPLast.angleY = Vector2.Angle(new Vector2(pWPLast.direction.x, pWPLast.direction.z), new Vector2(pWPLastFront.direction.x, pWPLastFront.direction.z));
        if (pWPLast.angleY < 0.05f)
            pWPLast.angleY = 0;
    }

    /// <summary>
    /// Loads the Test/Index prefab, which must carry a TextMesh, and labels every waypoint with its
    /// angleY and index. The 180-degree yaw turns each label to face against the waypoint's
    /// heading.
    /// </summary>
    void dbgWayPointData() {
        GameObject parent = new GameObject("waypoints");

        GameObject pResIndex = UnityEngine.Resources.Load("Test/Index") as GameObject;


        Quaternion yspin180 = Quaternion.Euler(0, 180, 0);

        for (int nAll = 0; nAll < roadData.Length; nAll++) {
            if (roadData[nAll].branch0 != null) {
                WPInfo[] pBranch = roadData[nAll].branch0;
                for (int i = 0; i < pBranch.Length; i++) {
                    WPInfo pWP = pBranch[i];
                    GameObject dbg = (GameObject)Instantiate(pResIndex);
                    dbg.GetComponent<TextMesh>().text = String.Format("Y:{0}@{1}", pWP.angleY, i);
                    dbg.transform.position = pWP.position;
                    dbg.transform.rotation = pWP.rotation * yspin180;
                    dbg.transform.parent = parent.transform;
                }
            }


            if (roadData[nAll].branch1 != null) {
                WPInfo[] pBranch = roadData[nAll].branch1;
                for (int i = 0; i < pBranch.Length; i++) {
                    WPInfo pWP = pBranch[i];
                    GameObject dbg = (GameObject)Instantiate(pResIndex);
                    dbg.GetComponent<TextMesh>().text = String.Format("Y:{0}@{1}", pWP.angleY, i);
                    dbg.transform.position = pWP.position;
                    dbg.transform.rotation = pWP.rotation * yspin180;
                    dbg.transform.parent = parent.transform;
                }
            }
        }
    }

    void dbgDirection() {
        for (int nAll = 0; nAll < roadData.Length; nAll++) {
            if (roadData[nAll].branch0 != null) {
                for (int i = 0; i < roadData[nAll].branch0.Length; i++) {
                    WPInfo pWP = roadData[nAll].branch0[i];
                    // Ray length equals the waypoint spacing, and each ray stays visible for 600
                    // seconds.
                    Debug.DrawRay(pWP.position, pWP.direction, Color.red, 600);
                }
            }
            if (roadData[nAll].branch1 != null) {
                for (int i = 0; i < roadData[nAll].branch1.Length; i++) {
                    WPInfo pWP = roadData[nAll].branch1[i];
                    Debug.DrawRay(pWP.position, pWP.direction, Color.red, 600f);
                }
            }
        }
    }
    //********************************************************* end of methods.

    void Awake () {
        ToolsUtil.debugLog("@#$ RoadInfo Awake() begin");
        Application.targetFrameRate = nTargetFrameRate;

        g_currentRoad = this;
		switch(m_roadCfg){
            case LevelCfg.Type_HUAGONGCHANG:
                roadData = WPCfgX1.BuildRoad();
                break;
            case LevelCfg.TYPE_SHAMO:
                roadData = WPCfgX2.BuildRoad();
                break;
            case LevelCfg.TYPE_HUANGYUAN:
                roadData = WPCfgX3.BuildRoad();
                break;    
		    case LevelCfg.TYPE_KUANGYEDUSHI:
                roadData = WPCfgX4.BuildRoad();
                break;
            case LevelCfg.TYPE_BALI:
                roadData = WPCfgX5.BuildRoad();
                break;
            case LevelCfg.TYPE_ZHONGGUOFENG:
                roadData = WPCfgX6.BuildRoad();
                break;
            case LevelCfg.TYPE_TEST_X1:
                roadData = WPCfgX7.BuildRoad();
                break;
            case LevelCfg.TYPE_TaiHu:
                roadData = WPCfgX8.BuildRoad();
                break;
            case LevelCfg.TYPE_DiDuDaJie:
                roadData = WPCfgX9.BuildRoad();
                break;
        }
		
        // Must run before anything reads wp.rotation, such as trouble and reverse kart placement
        // and resetNpc.
        initWayPointData();
        // Uses only waypoint positions, so it could run in either order with the line above, but
        // it throws if neighbouring segments have an unsupported branch layout.
        buildForkEnt();

        m_pEvtHandler = GmEvtHandler.CreateEvtHandler(nPlayerIndex);

        // The racer array must exist before initKarts, UpdateControlMod and UpdateSoundSet, which
        // all walk it.
        m_allRacers = m_pEvtHandler.CreateRacers();

        ToolsUtil.debugLog("@#$ RoadInfo Awake() end");

        WayPointID cfgBelight = LevelEnsure.getBeginWayPointID();
        // The grid is built on segment 0's branch0 at the configured start index, which needs a
        // next waypoint after it.
        initKarts(this.roadData[0].branch0, cfgBelight.nWayPtIndex,null);
        UpdateControlMod();
        UpdateSoundSet();
        m_pEvtHandler.OnRacerInitialized(m_allRacers, this.roadData[0].branch0, cfgBelight.nWayPtIndex, null);

        // Each of these fields is reset to null before its init method, which may leave it null
        // when the level has no such karts.
        m_activeItems = null;
        initPoliceKarts();

        m_reverseKarts = null;
        initReverseKarts();

        m_pTroubleKarts = null;
        initTroubleKarts();

        // Items are built last, once the road and all karts exist.
        buildItems();
    }

    /// <summary>
    /// Holds the police karts created in initPoliceKarts, or null when the level has none.
    /// </summary>
    protected IKartObj[] m_activeItems;
    /// <summary>
    /// Slot 0 is the player; FixedUpdate and Update skip null slots.
    /// </summary>
    protected IKartObj[] m_allRacers;
	protected GmEvtHandler m_pEvtHandler;

    void OnDestroy() {
        // Only this road's own fields and the static pointer are cleared; m_lstItems is left as it
        // is.
        m_activeItems = null;
        m_allRacers = null;
        g_currentRoad = null;
    }

    void OnApplicationQuit() {

    }

    void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        float fDeltaTime=Time.deltaTime;

        IKartObj player=m_allRacers[0];
        // The player's index is recorded before any update so a crossing in this step can be
        // detected below.
        int nIndexLastOne=player.nCurrentWPIndexInBranch;

        //update controller.
         for (int i = 0; i < m_allRacers.Length; i++) {
			 IKartObj npc=m_allRacers[i];
			 if (npc == null)
				 continue;
             // Physics update first, then the waypoint search, so the search sees the kart's new
             // position.
             npc.ColliderFixedUpdate(fDeltaTime);
             fixedUpdateRacer(npc);
         }

        if (m_activeItems != null) {
            for (int i = 0; i < m_activeItems.Length; i++) {
                IKartObj p = m_activeItems[i];
                if (p == null)
                    continue;
                p.ColliderFixedUpdate(fDeltaTime);
                fixedUpdateRacer(p);
            }
        }

        if (m_reverseKarts != null) {
            for (int i = 0; i < m_reverseKarts.Length; i++) {
                IKartObj p = m_reverseKarts[i];
                p.ColliderFixedUpdate(fDeltaTime);
                // Reverse karts search backward along their branch instead of forward.
                fixedUpdateRacerR(p);
            }
        }

        if (m_pTroubleKarts != null) {
            for (int i = 0; i < m_pTroubleKarts.Length; i++) {
                IKartObj p = m_pTroubleKarts[i];
                p.ColliderFixedUpdate(fDeltaTime);
                fixedUpdateRacer(p);
            }
        }

        // Fires on any change of index in this step, whether one waypoint or several, but not when
        // only the branch changed while the index stayed the same.
        if (player.nCurrentWPIndexInBranch != nIndexLastOne) {
            //call event.
            this.m_pEvtHandler.OnPlayerPassingWayPoint(player);
        }
    }

    void Update() {
        float fDeltaTime = Time.deltaTime;

        for(int i=0;i<m_allRacers.Length;i++){
            if( m_allRacers[i] != null )
                m_allRacers[i].ColliderUpdate(fDeltaTime);
        }

        if (m_activeItems != null) {
            for(int i=0;i<m_activeItems.Length;i++){
                if(m_activeItems[i] != null)
                    m_activeItems[i].ColliderUpdate(fDeltaTime);
            }
        }

        if (m_reverseKarts != null) {
            // Reverse karts that strayed are moved back in front of the player before their
            // per-frame update.
            resetReverseNpc(m_reverseKarts);
            for (int i = 0; i < m_reverseKarts.Length; i++) {
                m_reverseKarts[i].ColliderUpdate(fDeltaTime);
            }
        }

        if (m_pTroubleKarts != null) {
            // Trouble karts that fell behind are moved 8 to 17 waypoints ahead of the player, with
            // grid offsets taken at m_nKartIndex-128.
            npcBringFront(g_pKartsResetInitPos,m_pTroubleKarts,8,18,128);
            for (int i = 0; i < m_pTroubleKarts.Length;i++ ) {
                m_pTroubleKarts[i].ColliderUpdate(fDeltaTime);
            }
        }

        if (m_lstItems != null) {
            Vector3 it_pos;Quaternion it_rot;
            IKartObj player = m_allRacers[0];
            player.GetRealTransform(out it_rot,out it_pos);
            // Rect takes its minimum corner first, so the 1.3 by 2.3 pickup area starts at the
            // player's x,z rather than being centred on it.
            Rect rcPlayer = new Rect(new Vector2(it_pos.x, it_pos.z), new Vector2(1.3f, 2.3f));
            foreach (KartItem it in m_lstItems) {
                it.UpdateDelta(fDeltaTime, ref rcPlayer, player);
            }
        }

		// The handler sees positions after every kart has updated this frame.
		this.m_pEvtHandler.OnRacerPositionUpdate(fDeltaTime,m_allRacers);
    }

    //************************** end of framework's callback.
    protected bool isOnNextSegment(WPInfo[] first, WPInfo[] second) {
        // Finds the segment that holds first and steps to the next one, wrapping to 0. It then
        // reports whether second is one of that segment's branches. If first is in no segment,
        // segment 0 is checked.
        int i = -1;
        for (int n = 0; n < this.roadData.Length;++n ) {
            if( this.roadData[n].branch0 == first || 
                this.roadData[n].branch1 == first){
                    i = n + 1;
                    break;
            }
        }
        if (i >= this.roadData.Length) {
            i = 0;
        }
        else if (i < 0) {
            i = 0;
        }
        return this.roadData[i].branch0 == second || this.roadData[i].branch1 == second;
    }

    /// <summary>
    /// Only the waypoint's yaw is kept, combined with addRot, and addPos is turned into that frame.
    /// With a waypoint facing +z and identity, (3,0,-3) puts the kart 3 units right and 3 behind.
    /// Branch and index are set before the transform. Then the kart is told it crossed that
    /// waypoint and receives the reset command.
    /// </summary>
    protected void resetNpc(IKartObj npc,
                WPInfo[] pNpcNewBranch, int nNpcNewWpIndex,
                Vector3 addPos, Quaternion addRot) {
        WPInfo wp = pNpcNewBranch[nNpcNewWpIndex];
        Quaternion q = Quaternion.Euler(0, wp.rotation.eulerAngles.y, 0) * addRot;
        Vector3 pt = q * addPos + wp.position;
        npc.pCurrentBranch = pNpcNewBranch;
        npc.nCurrentWPIndexInBranch = nNpcNewWpIndex;
        npc.SetTransform(pt, q);
        npc.ColliderOnWPCrossed(pNpcNewBranch, nNpcNewWpIndex);
        cmdData cmd=cmdData.zero;
        npc.RunCommand(objCmd.Cmd_OnNpcReset, ref cmd);
    }

    protected void resetReverseNpc(IKartObj[] pReverseNpc) {
        IKartObj player = this.GetPlayer();
        for (int n = 0; n < pReverseNpc.Length; n++) {
            IKartObj kart = pReverseNpc[n];
            // While the player is within 64 waypoints of its branch end, nothing moves. This keeps
            // player index plus at most 49 inside the branch.
            if (player.nCurrentWPIndexInBranch > player.pCurrentBranch.Length - 64 )
                continue;
            // A kart is moved when it is on another branch or more than 52 waypoints away in
            // either direction.
            if (kart.pCurrentBranch != player.pCurrentBranch ||
                kart.nCurrentWPIndexInBranch > player.nCurrentWPIndexInBranch + 52 ||
                kart.nCurrentWPIndexInBranch < player.nCurrentWPIndexInBranch - 52) {
                    Vector3 vAdd;
                    WPInfo[] pBranch = player.pCurrentBranch;
                    // The integer overload of Random.Range leaves out its upper bound, so the kart
                    // lands 15 to 49 waypoints ahead, turned 180 degrees to face oncoming traffic.
                    int nIndex = player.nCurrentWPIndexInBranch + 
                                UnityEngine.Random.Range(15, 50);
                    WPInfo wp = pBranch[ nIndex];
                    vAdd = g_pKartsResetInitPos[(kart.m_nKartIndex-96) %
                                g_pKartsResetInitPos.Length];
                    resetNpc(kart, pBranch, 
                        nIndex, 
                        vAdd, Quaternion.Euler(0, 180, 0));
            }
        }
    }

    /// <summary>
    /// Uses base 0, so templatePosition is indexed by each racer's m_nKartIndex directly and must
    /// be longer than the highest index among the racers.
    /// </summary>
    public void NpcBringFront(UnityEngine.Vector3[] templatePosition,int nMinWayPt,int nMaxWayPt) {
        npcBringFront(templatePosition,m_allRacers,nMinWayPt,nMaxWayPt,0);
    }

    protected void npcBringFront(UnityEngine.Vector3[] templatePosition,IKartObj[] pAllRacers,int nMinWayPt,int nMaxWayPt,int nBaseId) {
        IKartObj player = this.GetPlayer();
        // NPCs on the player's branch more than 4 waypoints behind count as fallen back.
        int approachIndex = player.nCurrentWPIndexInBranch-4;
        WPInfo[] currentBranch = player.pCurrentBranch;
        bool flag = false;
        for (int n = 0; n < pAllRacers.Length; n++) {
            // The player is never moved.
            if (pAllRacers[n] == player) {
                continue;
            }
            IKartObj npc = pAllRacers[n];
            if (npc.pCurrentBranch != currentBranch) {
                // An NPC on another branch is moved unless that branch belongs to the segment
                // after the player's.
                flag = !this.isOnNextSegment(player.pCurrentBranch, npc.pCurrentBranch);
            }
            else if (npc.nCurrentWPIndexInBranch < approachIndex) {
                flag = true;
            }
            else {
                flag = false;
            }
            if (flag) {
                WPInfo[] targetBranch;
                // With min 8 and max 18, a player at waypoint 100 gets a target of 108 to 117. On
                // a 120-waypoint branch, 115 and above move the NPC to waypoint 2 of the next
                // segment.
                int targetWpIndex = player.nCurrentWPIndexInBranch + UnityEngine.Random.Range(nMinWayPt, nMaxWayPt);
                if (targetWpIndex < currentBranch.Length - 5) {
                    targetBranch = player.pCurrentBranch;
                } else {
                    targetBranch = this.GetRandomNextBranch(player);
                    // If the next segment's branch is the player's own, as on a one-segment road,
                    // the NPC is left where it is.
                    if (targetBranch == player.pCurrentBranch) {
                        continue;
                    }
                    targetWpIndex = 2;
                }
                // The template offset is chosen by m_nKartIndex minus nBaseId, and resetNpc
                // rotates it into the target waypoint's heading.
                this.resetNpc(npc, targetBranch, targetWpIndex, templatePosition[npc.m_nKartIndex - nBaseId], Quaternion.identity);
            } 
        }
    }

    protected ForkEntrance mkForkEnt(ref Vector3 tail, ref Vector3 head,
                                    ref Quaternion q, ref Vector3 s, float fDelim,
                                    int nRoadIndex, int nBranchIndex, GameObject pParent) {
        // The tail-to-head vector is flattened to XZ, so the entrance stays upright. fDelim sets
        // how far along it sits: 0 puts it at tail and 0.85 puts it 85% of the way to head.
        Vector3 pos = head - tail;
        pos.y = 0;
        Quaternion rot = Quaternion.LookRotation(pos) * q;
        Vector3 px = tail + pos * fDelim;
        // Lifts the entrance by 0.49 of s.y; with the s.y of 32 used in buildForkEnt, that is
        // 15.68 units.
        px.y += s.y * 0.49f;
        ForkEntrance ent = ForkEntrance.CreateInstance(ref px, ref rot, ref s, pParent,
                                                        nRoadIndex, nBranchIndex);
        return ent;
    }

    /// <summary>
    /// 二个分支节点的相链部分生成分叉入口数据；
    /// </summary>
    protected void buildForkEntCondition(ref BranchInfo branchPrev,
                                              ref BranchInfo branchNext,
                                             ref Quaternion q, ref Vector3 s,
                                             int nRoadIndex,
                                             List<ForkEntrance> lstFork,
                                             GameObject pParent) {

        // Where a split segment joins a single one, one entrance goes at the first waypoint of the
        // next branch0, which needs at least two waypoints.
        if (branchPrev.branch0!=null && branchPrev.branch1 != null && 
            branchNext.branch0 != null && branchNext.branch1 == null) {
                ForkEntrance ent = mkForkEnt(ref branchNext.branch0[0].position, ref branchNext.branch0[1].position,
                    ref q, ref s, 0, nRoadIndex, 0, pParent);
                lstFork.Add(ent);
        }
        else if (branchNext.branch0 != null && branchNext.branch1 != null && 
                branchPrev.branch0!=null && branchPrev.branch1 == null) {
            // Where a single segment splits, two entrances go 85% of the way from its last
            // waypoint to the head of each next branch, tagged 0 and 1.
            WPInfo tail0 = branchPrev.branch0[branchPrev.branch0.Length - 1];
            WPInfo head0 = branchNext.branch0[0];
            WPInfo head1 = branchNext.branch1[0];
            ForkEntrance ent = mkForkEnt(ref tail0.position, ref head0.position,
                    ref q, ref s, 0.85f, nRoadIndex, 0, pParent);
            ForkEntrance ent1 = mkForkEnt(ref tail0.position, ref head1.position,
                    ref q, ref s, 0.85f, nRoadIndex, 1, pParent);
            lstFork.Add(ent);
            lstFork.Add(ent1);
        }
        else if (branchNext.branch0!=null && branchPrev.branch0 != null && 
            branchNext.branch1 == null && branchPrev.branch1 == null) {
            // Between two single segments, one entrance goes 85% of the way from the last waypoint
            // to the next segment's first.
            WPInfo tail0 = branchPrev.branch0[branchPrev.branch0.Length - 1];
            WPInfo head0 = branchNext.branch0[0];
            ForkEntrance ent = mkForkEnt(ref tail0.position, ref head0.position,
                    ref q, ref s, 0.85f, nRoadIndex, 0, pParent);
            lstFork.Add(ent);
        }
        else {
            // Any other layout, such as split followed by split or a null branch0, stops road
            // setup with an exception.
            throw new UnityException("数据错误！！！");
        }
    }
    /// <summary>
    /// 分叉入口参数表生成；自动生成;
    /// </summary>
    protected void buildForkEnt() {
        // The 90-degree yaw in q turns each entrance across the track. Each entrance is tagged
        // with the index of the segment it leads into. After the loop, the last segment is paired
        // with segment 0 under index 0; with one segment, only that self-pairing happens.
        Vector3 s = new Vector3(0.25f, 32, 21);
        Quaternion q = Quaternion.Euler(0, 90, 0);
        GameObject pParent = new GameObject("forkent");
        List<ForkEntrance> lstFork=new List<ForkEntrance>();
        int n = 0;
        int len = roadData.Length;
        // The loop advances n once per pass, so it pairs segments 0-1, 1-2, 2-3 and so on. Each
        // pair passes the index of the second segment as the road index.
        while(true){
            BranchInfo current = roadData[n];
            int nn = n + 1;
            if (nn >= len)
                break;
            BranchInfo next= roadData[nn];
            this.buildForkEntCondition(ref current, ref next, ref q, ref s,
                    nn, lstFork, pParent);
            // The loop stops once n+1 reaches the end, so a road of N segments gets N-1 pairs
            // here.
            n++;
        }
        //最后一片折返.
        this.buildForkEntCondition(ref roadData[roadData.Length - 1],ref roadData[0], 
                ref q, ref s,
                    0,lstFork, pParent);
    }

    public WPInfo[] GetByroad(int nRoadIndex, int nBranchIndex) {
        RoadInfo.BranchInfo road = roadData[nRoadIndex];
        // Any non-zero branch index returns branch1, which can be null.
        if (nBranchIndex == 0)
            return road.branch0;
        else
            return road.branch1;
    }

    public void GetWayPointInfo(WayPointID wpID, out RoadInfo.WPInfo[] pBranch, out RoadInfo.WPInfo pWP) {
        // A positive branch ID prefers branch1 but falls back to branch0 when the segment has no
        // split. The waypoint index is then used on whichever branch was chosen.
        if (wpID.nBranchID > 0) {
            pBranch = roadData[wpID.nRoadIndex].branch1;
            if (pBranch == null) {
                pBranch = roadData[wpID.nRoadIndex].branch0;
            }
        }
        else {
            pBranch = roadData[wpID.nRoadIndex].branch0;
        }
        pWP = pBranch[wpID.nWayPtIndex];
    }

    /// <summary>
    /// Both arrays stay null when the level lists no such NPCs; FixedUpdate and Update check for
    /// that.
    /// </summary>
    protected IKartObj[] m_pTroubleKarts;
    protected IKartObj[] m_reverseKarts;

    protected void initTroubleKarts() {
        int[] npcids = LevelEnsure.levelData.PositiveNpcIds;
        // An empty or missing ID list leaves no trouble karts.
        if (npcids == null || npcids.Length < 0x01)
            return;
        m_pTroubleKarts = GmEvtHandler.CreateTroubleKart(npcids);
        IKartObj player = GetPlayer();
        for (int n = 0; n < m_pTroubleKarts.Length; n++) {
            IKartObj kart = m_pTroubleKarts[n];
            RoadInfo.WPInfo[] branch = player.pCurrentBranch;
            // Every trouble kart starts at the same waypoint, 48 ahead of the player, or at
            // waypoint 16 of the next segment when that overruns the branch. They differ only by
            // their grid offset.
            int nWpIndex = player.nCurrentWPIndexInBranch + 48;
            if (nWpIndex >= branch.Length) {
                branch = this.GetRandomNextBranch(player);
                nWpIndex = 16;
            }
            Vector3 px;
            Quaternion q;
            RoadInfo.WPInfo wp = branch[nWpIndex];

            // Karts face opposite the waypoint heading, and the offset is turned by the full
            // waypoint rotation, not just its yaw.
            q = wp.rotation * Quaternion.Euler(0, 180, 0);
            px = wp.position + wp.rotation * g_pKartsResetInitPos[(kart.m_nKartIndex - 128) % g_pKartsResetInitPos.Length];

            kart.ColliderInitialize(branch, nWpIndex, ref px, ref q, null);
        }
    }
    protected void initReverseKarts() {
        int[] npcids = LevelEnsure.levelData.backNpcIds;
        if (npcids == null || npcids.Length < 0x01)
            return;
        // Reverse karts use the same placement as trouble karts, but their grid offset comes from
        // m_nKartIndex-96.
        m_reverseKarts = GmEvtHandler.CreateReverseKart(npcids);
        IKartObj player = GetPlayer();
        for (int n = 0; n < m_reverseKarts.Length; n++) {
            IKartObj kart = m_reverseKarts[n];
            RoadInfo.WPInfo[] branch = player.pCurrentBranch;
            int nWpIndex = player.nCurrentWPIndexInBranch + 48;
            if (nWpIndex >= branch.Length) {
                branch = this.GetRandomNextBranch(player);
                nWpIndex = 16;
            }
            Vector3 px;
            Quaternion q;
            RoadInfo.WPInfo wp = branch[nWpIndex];

            q = wp.rotation*Quaternion.Euler(0, 180, 0);
            px = wp.position + wp.rotation*g_pKartsResetInitPos[(kart.m_nKartIndex - 96) % g_pKartsResetInitPos.Length];

            kart.ColliderInitialize(branch, nWpIndex, ref px, ref q, null);
        }
    }

    protected void initPoliceKarts() {
        // Police appear only when PoliceCarState is 1 and the track lists at least one car. Each
        // entry needs three values in each parameter array.
        if (LevelEnsure.levelData.PoliceCarState == 0x01) {
            List<TrackPoliceCarData> lstData = LevelEnsure.levelData.getTrackData().trackPoliceCarDataList;
            if (lstData != null && lstData.Count > 0x00) {
                int n;
                int m = lstData.Count;
                m_activeItems = GmEvtHandler.CreatePolice(lstData.Count);
                for (n = 0; n < m; n++) {
					TrackPoliceCarData data = lstData[n];
                    PoliceKartInfo pd=new PoliceKartInfo(data.parameter_1[0],data.parameter_1[1],data.parameter_1[2],
						new Vector3(data.parameter_2[0],data.parameter_2[1],data.parameter_2[2]), 
                                          new Vector3(data.parameter_3[0],data.parameter_3[1],data.parameter_3[2]));
                    WPInfo wp;
                    WPInfo[] pBranch;
                    GetWayPointInfo(pd.wayPoint, out pBranch, out wp);
                    // The stored rotation is read as Euler angles in degrees.
                    Quaternion q = Quaternion.Euler(pd.rotation);
                    m_activeItems[n].ColliderInitialize(pBranch, pd.wayPoint.nWayPtIndex,
                                                ref pd.position, ref q,null);
                }
            }
        }
    }

    protected void initKarts(WPInfo[] startBranch, int nInitWPIndex,float[] pKartPhyConfig) {
        // The heading is flattened and normalised, so the grid rows lie level with the first start
        // segment.
        Vector3 dir = (startBranch[nInitWPIndex + 1].position - startBranch[nInitWPIndex].position);
        dir.y = 0;
        dir.Normalize();
        Quaternion rot = Quaternion.LookRotation(dir);
        // The array always has room for at least three positions, even with fewer racers.
        Vector3[] postion = new Vector3[m_allRacers.Length > 0x02 ? m_allRacers.Length : 0x03];
        
        CommAlg.calcPerpendicular3(startBranch[nInitWPIndex + 1].position, startBranch[nInitWPIndex].position, 5, postion);
        //前后方向.
        {
            // Row j copies row 0 moved 5.75 units back per row. With 7 racers, indexes 3 to 5 sit
            // 5.75 back and index 6 sits 11.5 back.
            int j = 0x01;
            int finish = 0x00;
            while (finish == 0) {
                Vector3 vAdd = dir * (j * (-5.75f));
                for (int i = 0; i < 3; i++) {
                    int jInd = (j * 3) + i;
                    if (jInd >= postion.Length) {
                        finish = 1;
                        break;
                    }
                    postion[jInd] = postion[i] + vAdd;
                }
                j++;
            }
        }
        //M型，左右为0.
        {
            int j = 0x01;
            int finish = 0x00;
            while (finish == 0) {
                // For dir +z, Cross(dir, up) is (-1,0,0), so even rows shift 1.25 left and odd
                // rows 1.25 right, staggering the grid.
                Vector3 x3 = j % 2 == 0 ? Vector3.Cross(dir, Vector3.up) : Vector3.Cross(dir, Vector3.down);
                x3.Normalize();
                x3 = x3 * 1.25f;
				for (int i = 0; i < 0x03; i++) {
                    int jInd = (j * 3) + i;
                    if (jInd >= postion.Length) {
                        finish = 1;
                        break;
                    }
                    postion[jInd] += x3;
                }
                j++;
            }
        }
        for (int i = 0; i < postion.Length; i++) {
            postion[i].y += 0.2f;
        }
        // Positions are handed out in reverse, so the player in slot 0 gets the last spot. A null
        // slot still uses up its position.
        int nPosIndex = 0x00; int nPosIndex1 = m_allRacers.Length - 1;
        int nMax = m_allRacers.Length;
        for (; nPosIndex < nMax; nPosIndex++) {
            if (m_allRacers[nPosIndex] != null) {
                m_allRacers[nPosIndex].ColliderInitialize(roadData[0x00].branch0, nInitWPIndex,
                        ref  postion[nPosIndex1], ref rot,pKartPhyConfig);
            }
            nPosIndex1--;
        }
    }

    /// <summary>
    /// Horizontal distance only, so height differences on slopes or jumps do not affect the
    /// waypoint search.
    /// </summary>
    static protected float dstxz(ref Vector3 v1, ref Vector3 v2) {
        float x = v1.x - v2.x;
        float z = v1.z - v2.z;
        return (float)Math.Sqrt(x * x + z * z);
    }

    /// <summary>
    /// Advances while the next waypoint is closer than the current one and reports each crossing.
    /// At 3 m spacing on a straight line, a racer 1 m past waypoint 10 is 2 m from 11 and stays
    /// put, and it moves up once past 1.5 m. The index stops at the last waypoint and never leaves
    /// the branch.
    /// </summary>
    protected void recFindNextWP(IKartObj racer,
                            ref Vector3 racerPosition,
                            float fDstCurrent,
                            WPInfo[] branch,
                            ref int nIndex) {
        if (nIndex > branch.Length-2)
            return;
        float fDst = dstxz(ref racerPosition, ref branch[nIndex + 1].position);
        if (fDst < fDstCurrent) {
            nIndex += 0x01;
            racer.ColliderOnWPCrossed(branch, nIndex);
            recFindNextWP(racer, ref racerPosition, fDst, branch, ref nIndex);
        }
    }

    /// <summary>
    /// The same greedy search stepping backward; it stops at waypoint 0.
    /// </summary>
    protected void recRFindNextWP(IKartObj racer,
                            ref Vector3 racerPosition,
                            float fDstCurrent,
                            WPInfo[] branch,
                            ref int nIndex) {
        if (nIndex < 0x1)
            return;
        float fDst = dstxz(ref racerPosition, ref branch[nIndex - 0x01].position);
        if (fDst < fDstCurrent) {
            nIndex -= 0x01;
            racer.ColliderOnWPCrossed(branch, nIndex);
            recRFindNextWP(racer, ref racerPosition, fDst, branch, ref nIndex);
        }
    }

    public void fixedUpdateRacerR(IKartObj racer) {
        UnityEngine.Vector3 ptCharPosi;
        UnityEngine.Quaternion q;
        RoadInfo.WPInfo[] pBranch = racer.pCurrentBranch;
        racer.GetRealTransform(out q,out ptCharPosi);

        float fDst = dstxz(ref pBranch[racer.nCurrentWPIndexInBranch].position, ref ptCharPosi);
        // C# only allows a field to be passed by ref, so the search writes the racer's waypoint
        // index in place.
        recRFindNextWP(racer, ref ptCharPosi, fDst, pBranch, ref racer.nCurrentWPIndexInBranch);
    }
    public void fixedUpdateRacer(IKartObj racer) {
        UnityEngine.Vector3 ptCharPosi;
        UnityEngine.Quaternion q;
        RoadInfo.WPInfo[] pBranch = racer.pCurrentBranch;
        racer.GetRealTransform(out q,out ptCharPosi);

        // The search starts from the racer's distance to its current waypoint, which the recursion
        // keeps shrinking while it moves forward.
        float fDst = dstxz(ref pBranch[racer.nCurrentWPIndexInBranch].position, ref ptCharPosi);
        recFindNextWP(racer, ref ptCharPosi, fDst, pBranch, ref racer.nCurrentWPIndexInBranch);
    }

}
