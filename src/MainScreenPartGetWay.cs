/*
 * Shows one way to obtain a part, a chapter and level taken from partGetChapterLevels[order]. It
 * lets the player open that entry only when the level is unlocked. SetGetWay must run before
 * OnClick because it sets state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScreenPartGetWay : MonoBehaviour
{
	public UILabel modeLabel;
	public UILabel getWayLabel;
	GameObject obj;
	int listOrder;
	PartData partData;
	int order;
	int[] state;
	public UILabel whichChapter;
	public GameObject lockObj;
	List<LevelData> careerModeDataList = new List<LevelData> ();
	void Start ()
	{
		
	}
	
	void Update ()
	{

	}

	public void SetGetWay (PartData _partData, int _order)
	{
		partData = _partData;
		order = _order;
		// Each entry holds a chapter at index 0 and a level at index 1, shown for example as
		// "3-5".
		getWayLabel.text = partData.partGetChapterLevels [order] [0] + "-" + partData.partGetChapterLevels [order] [1];
		whichChapter.text = string.Format (MyLocalization.getMessageByKey ("WHICHCHAPTER",Language.chinese), partData.partGetChapterLevels [order] [0]);
		state = LevelDataHelper.isUnlockedLevelChapter (partData.partGetChapterLevels [order] [0], partData.partGetChapterLevels [order] [1]);
		List<LevelData> tempLevelDataList = LevelDataHelper.getLevelDataList (0, "CommonLevelDataTable");
		if (state [0] != 0) {
			lockObj.SetActive (false);
		} else {
			lockObj.SetActive (true);
		}
	}
	
	public void OnClick ()
	{
		// A nonzero state[0] counts as unlocked. Otherwise a level-locked notice is shown instead.
		if (state [0] != 0) {
			obj = GeneralUtil.GeneralNoticeButton ();
			obj.GetComponent<GeneralManager> ().SetMaterialData (partData, partData.partGetChapterLevels [order] [0], partData.partGetChapterLevels [order] [1]);
		} else {
			GeneralUtil.GeneralNotice (MyLocalization.getMessageByKey ("LEVELLOCK",Language.chinese),false);
		}
	}
}
