/*
 * Handles two clicks in the big-reward flow: a slot click stores map level 1, sets mode 2 and
 * swaps the list for the confirm panel, while the rank click shows the rank object and sets mode
 * 3.
 */
using UnityEngine;

//bigRewardList manager
public class BigRewardDataManager : MonoBehaviour {
	public GameObject bigRewardListObj;
	public GameObject bigRewardEnsureObj;
	public GameObject RankObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickBigRewardSlot(){
		PlayerPrefs.SetFloat("MapLevel",1f);
		GameModeSelectManager.instance.ModeNum = 2;
		bigRewardListObj.SetActive(false);
		bigRewardEnsureObj.SetActive(true);
	}
	
	
	public void OnClickRank()
	{
		RankObj.SetActive(true);
		GameModeSelectManager.instance.ModeNum = 3;
		bigRewardEnsureObj.SetActive(false);
	}
}
