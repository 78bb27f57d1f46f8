/*
 * Builds the championship list at Start. It loads type-2 level data from CommonLevelDataTable and
 * instantiates one CarTeamObject slot per entry under the grid, ordered so that entries in other
 * states come first, then waiting ones (state 0), then ended ones (state 2). It also publishes
 * itself as a static instance, which slots and the rank panel use to switch between the list and
 * rank objects.
 */
using UnityEngine;
using System.Collections.Generic;

//car team championship manager
public class CarTeamChampionshipManager : MonoBehaviour {
	//static instance
	public static CarTeamChampionshipManager instance;
	//CarTeamChampionship obj
	public GameObject carTeamChampionObj;
	//CarTeamChampionship rank obj
	public GameObject carTeamChampionRankObj;
	public UIGrid carTeamGrid;
	private GameObject carTeamChampionPrefab;
	private GameObject carTeamChampionPrefabObj;
	private List<LevelData> carTeamDataList = new List<LevelData>();
	private int carTeamType=2;
	// Use this for initialization
	void Start () {
		// Set in Start, so other scripts can use instance only after this Start has run.
		instance=this;
		carTeamDataList=LevelDataHelper.getLevelDataList(carTeamType,"CommonLevelDataTable");
		// The prefab is loaded once and reused for every slot.
		if(carTeamChampionPrefabObj==null){
			carTeamChampionPrefabObj=Resources.Load("GameModeSelect/CarTeamObject") as GameObject;
		}
		List<LevelData> waitLevelDataList=new List<LevelData>();
		List<LevelData> overLevelDataList=new List<LevelData>();
		for(int i=0;i<carTeamDataList.Count;i++){
			if(carTeamDataList[i].LevelState==0){
				waitLevelDataList.Add(carTeamDataList[i]);
			}else if(carTeamDataList[i].LevelState==2){
				overLevelDataList.Add(carTeamDataList[i]);
			}else{
				// Entries in any state but 0 or 2 are added at once, before the deferred waiting
				// and ended groups; table order holds within each group.
				carTeamChampionPrefab=Instantiate(carTeamChampionPrefabObj) as GameObject;
				// Parenting under the grid and resetting scale and position lets the enabled
				// UIGrid lay the slots out.
				carTeamChampionPrefab.transform.parent=carTeamGrid.transform;
				carTeamChampionPrefab.transform.localScale=Vector3.one;
				carTeamChampionPrefab.transform.localPosition=Vector3.zero;
				carTeamGrid.enabled=true;
				carTeamChampionPrefab.GetComponent<CarTeamChampionshipSlot>().SetCarTeamData(carTeamDataList[i]);
			}
		}
		for(int j=0;j<waitLevelDataList.Count;j++){
			carTeamChampionPrefab=Instantiate(carTeamChampionPrefabObj) as GameObject;
			carTeamChampionPrefab.transform.parent=carTeamGrid.transform;
			carTeamChampionPrefab.transform.localScale=Vector3.one;
			carTeamChampionPrefab.transform.localPosition=Vector3.zero;
			carTeamGrid.enabled=true;
			carTeamChampionPrefab.GetComponent<CarTeamChampionshipSlot>().SetCarTeamData(waitLevelDataList[j]);
		}
		for(int j=0;j<overLevelDataList.Count;j++){
			carTeamChampionPrefab=Instantiate(carTeamChampionPrefabObj) as GameObject;
			carTeamChampionPrefab.transform.parent=carTeamGrid.transform;
			carTeamChampionPrefab.transform.localScale=Vector3.one;
			carTeamChampionPrefab.transform.localPosition=Vector3.zero;
			carTeamGrid.enabled=true;
			carTeamChampionPrefab.GetComponent<CarTeamChampionshipSlot>().SetCarTeamData(overLevelDataList[j]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//competitive slot click
	public void OnClickCompetitiveSlot(){
		// Stores the map level and sets mode 2, whose Back steps return from the rank to the list.
		PlayerPrefs.SetFloat("MapLevel",3f);
		GameModeSelectManager.instance.ModeNum = 2;
		GameModeSelectManager.instance.gameModeObjs[0] = carTeamChampionObj;
		GameModeSelectManager.instance.gameModeObjs[1] = carTeamChampionRankObj;
	}
}
