/*
 * Static entry points that each decide whether a tutorial step is due and, if so, spawn the guide
 * prefab under the Container object with a step key. Progress is kept in static flags that last
 * for the session and in PlayerPrefs integers that persist between runs. isNewPlayerGuide starts
 * true until initPlayerGuideState overwrites it. Many steps also call RoadSetEnable(false) on the
 * current road when one exists.
 */
using UnityEngine;

public class NewPlayerGuideFunc : MonoBehaviour {
	public static bool isNewPlayerGuide = true;

	protected static bool isFirstNItro = true;
	protected static bool isFirstDriftNitro = true;
	public static bool isFirstAcc = true;
	public static bool isGameover = true;
	private static GameObject newGuideObjPrefab;		//新手引导界面预制件
	public static GameObject guideGameoverPrefab;

	//初始化新手引导状态
	public static void initPlayerGuideState(){
		// Guide value 3 marks the sequence finished and BuyCarGuide is what writes it, so any
		// other stored value, 0 by default, keeps the player in the guide when ToolsUtil allows
		// it.
		if(ToolsUtil.isShowNewPlayerGuide()){
			if(PlayerPrefs.GetInt("Guide",0)==3){
				isNewPlayerGuide = false;
			}else{
				isNewPlayerGuide = true;
			}
	    }
		else
		{
			isNewPlayerGuide = false;
		}
	}

	//New Guide Object
	private static GameObject getNewGuideObjePrefab(){
		// Both prefabs are loaded together on first use, so guideGameoverPrefab is filled here as
		// a side effect of the first guide spawn.
		if (newGuideObjPrefab == null) {
			guideGameoverPrefab = Resources.Load ("NewPlayerGuidePrefab/NewGuideGameOver") as GameObject;
			newGuideObjPrefab = Resources.Load ("NewPlayerGuidePrefab/NewPlayerGuide") as GameObject;
		}
		return newGuideObjPrefab;
	}

	//实例化新手引导预制件
	static void InstantiateNewGuideObj(string str)
	{
		GameObject newGuideObj = Instantiate (getNewGuideObjePrefab());
		newGuideObj.name = "NewPlayerGuide";
		newGuideObj.transform.parent = GameObject.Find ("Container").transform;
		newGuideObj.transform.localScale = Vector3.one;
		newGuideObj.transform.localPosition = Vector3.zero;
		newGuideObj.GetComponent<NewPlayerGuideManager>().SetGuideJson(str);
	}
	
	//新手教程是否出现了
	public static bool isGuideViewShow()
	{
		bool isGuid = false;
		GameObject newGuideObj = GameObject.Find ("NewPlayerGuide");
		if (newGuideObj != null && newGuideObj.activeSelf) { 
			isGuid = true;
		}
		return isGuid;
	}

	public static void guidDailyInvitationGuide(int id){
		InstantiateNewGuideObj ("DayilyUnlockGuide"+id);
	}
	//判断是否是新手，是则显示新手引导MainScreen
	public static void FirstMainScreenGuide (){
		if (isNewPlayerGuide) {			
			// Only the first stage, with Guide still 0, gets the map1_1 guide; other Guide values
			// leave everything as it is.
			if (PlayerPrefs.GetInt ("Guide",0) == 0) {
				InstantiateNewGuideObj ("map1_1");
				isNewPlayerGuide = true;
			}
		} else {
			isNewPlayerGuide = false;
		}
	}
	
	//判断是否新手，是新手则显示加速引导
	public static void FirstAccGuide (){
		// isFirstAcc is not cleared here, so this guide can appear again until FirstCloseAccGuide
		// runs and clears it.
		if (isNewPlayerGuide && isFirstAcc) {
			InstantiateNewGuideObj ("NewGuideAcc");
			if(RoadInfo.g_currentRoad != null){
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
		}
	}

	//Acc close gid
	public static void FirstCloseAccGuide (){
		if (isNewPlayerGuide && isFirstAcc) {
			InstantiateNewGuideObj ("NewGuideCloseAcc");
			isFirstAcc = false;
			if(RoadInfo.g_currentRoad != null){
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
		}
	}

	
	//判断是否是新手，是，显示漂移加速引导界面
	public static void DriftGuide (){
		if (isNewPlayerGuide && isFirstDriftNitro) {
			InstantiateNewGuideObj ("NewGuideDrift");
			isFirstDriftNitro = false;
			if(RoadInfo.g_currentRoad != null){
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
		}
	}
	
	//判断是否是新手，显示结束引导界面
	public static void GameOverGuide (){
		if (isNewPlayerGuide && isGameover) {
			// The flag is cleared before spawning, so repeated calls in one session spawn at most
			// one game-over guide.
			isGameover = false;
			InstantiateNewGuideObj ("NewGuideGameOver");
			if(RoadInfo.g_currentRoad != null){
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
		}
	}
	
	//判断是否是新手，显示购买新手车引导界面
	public static void BuyCarGuide (){
		// Guide 1 is written by the confirm button in NewPlayerGuideGameover. If car 0 is still
		// locked the purchase guide is shown; if it is already unlocked the sequence is closed by
		// storing 3.
		UserCarData carData = UserCarData.getUserCarDataById ("0");
		if (PlayerPrefs.GetInt ("Guide",0) == 1 && isNewPlayerGuide) {
			if(carData.isLocked){
				isNewPlayerGuide = true;
				InstantiateNewGuideObj("NewGuideBuyCar");
			}else{
				PlayerPrefs.SetInt ("Guide", 3);
				isNewPlayerGuide = false;
			}
		}
	}

	public static void failedGameOverGuide(){
		
		InstantiateNewGuideObj ("GameOverGuide");
		
	}

	public static void strengthUpgradeGuide(){
		// StrengthenUpgradeGuide defaults to 1 here; FailedGameOverGuide sets it to 2, which
		// triggers this step, and this method does not move it on.
		if (PlayerPrefs.GetInt ("StrengthenUpgradeGuide",1) == 2) {
			InstantiateNewGuideObj ("StrengthUpgradeGuide");
		}
	}

	public static void upgradeGuide(){
		// Shows once at value 3, then moves the key to 4 so the check fails from then on.
		if (PlayerPrefs.GetInt ("StrengthenUpgradeGuide",1) == 3) {
			InstantiateNewGuideObj("upgradeGuide");
			PlayerPrefs.SetInt ("StrengthenUpgradeGuide",4);
		}
	}

	#region KOGameModeGuide
	public static void koGameModeGuide(){
		// The key goes from 1 to 2 here and from 2 to 0 in koOverGameModeGuide, so each KO guide
		// appears once.
		if (PlayerPrefs.GetInt ("koGameModeGuide",1) == 1) {
			PlayerPrefs.SetInt ("koGameModeGuide", 2);
			((PlayerController)RoadInfo.g_currentRoad.GetPlayer()).setIncNitro(1);//设置加速进度值
			InstantiateNewGuideObj("koGameModeGuide");
			if(RoadInfo.g_currentRoad != null){
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
			Time.timeScale = 0;
		}
	}
	
	public static void koOverGameModeGuide(){
		if (PlayerPrefs.GetInt ("koGameModeGuide",1) == 2) {
			InstantiateNewGuideObj ("koOverGameModeGuide");
			if(RoadInfo.g_currentRoad != null){
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
			PlayerPrefs.SetInt ("koGameModeGuide", 0);
			Time.timeScale = 0;
		}
	}
	#endregion

	#region 第一次进入世界冠军引导
	//第一次进入世界冠军引导
	public static void FirstWorldChampionGuide (){
		PlayerPrefs.SetInt ("WorldChampion", 1);
		InstantiateNewGuideObj ("WorldChampion");
		if(RoadInfo.g_currentRoad != null){
			RoadInfo.g_currentRoad.RoadSetEnable(false);
		}
	}
	#endregion
	
}
