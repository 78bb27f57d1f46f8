using UnityEngine;

/// <summary>
/// Track of RoadInfo.LevelCfg 1 (化工厂): a loop of 200 waypoints.
/// </summary>
public class WPCfgX1 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(40, 60);
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 2 (沙漠): a loop of 220 waypoints.
/// </summary>
public class WPCfgX2 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(50, 60);
		offsetWP(roadData, new Vector3(300f, 0f, 0f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 3 (荒原): a loop of 220 waypoints.
/// </summary>
public class WPCfgX3 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(40, 70);
		offsetWP(roadData, new Vector3(0f, 0f, 300f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 4 (矿业都市): a loop of 240 waypoints.
/// </summary>
public class WPCfgX4 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(60, 60);
		offsetWP(roadData, new Vector3(-300f, 0f, 0f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 5 (巴黎): a loop of 240 waypoints.
/// </summary>
public class WPCfgX5 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(50, 70);
		offsetWP(roadData, new Vector3(0f, 0f, -300f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 6 (中国风): a loop of 260 waypoints.
/// </summary>
public class WPCfgX6 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(60, 70);
		offsetWP(roadData, new Vector3(300f, 0f, 300f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 7 (测试): a loop of 200 waypoints.
/// </summary>
public class WPCfgX7 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(40, 60);
		offsetWP(roadData, new Vector3(-300f, 0f, 300f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 8 (太湖): a loop of 280 waypoints.
/// </summary>
public class WPCfgX8 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(70, 70);
		offsetWP(roadData, new Vector3(300f, 0f, -300f));
		return roadData;
	}
}

/// <summary>
/// Track of RoadInfo.LevelCfg 9 (帝都大街): a loop of 280 waypoints.
/// </summary>
public class WPCfgX9 : WPCfg
{
	public static RoadInfo.BranchInfo[] BuildRoad() {
		RoadInfo.BranchInfo[] roadData = mkLoop(60, 80);
		offsetWP(roadData, new Vector3(-300f, 0f, -300f));
		return roadData;
	}
}
