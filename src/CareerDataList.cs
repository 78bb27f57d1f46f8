/*
 * Drives one chapter page of the career map. SetListData receives the shared normal and expert
 * level lists and hands each entry of this chapter to the matching CareerDataSlot child. It then
 * decides whether the page is shown, and SetData draws the lock overlay and the dotted path
 * between slots. The mode buttons repaint the slots from the other list and redraw the path.
 * Drawing reads the states the slots stored, so the slots must be painted before SetData runs. In
 * the flat lists, chapters count from 1 and six entries make one chapter.
 */
using UnityEngine;
using System.Collections.Generic;

public class CareerDataList : MonoBehaviour
{
	public int ChapterNum = 0;
	GameObject whitePoint;
	public GameObject lockChapterObj;
	public UIToggle expertToggle;
	/// <summary>
	/// 0 paints from the normal list and LevelState, 1 from the expert list and levelExpertState.
	/// </summary>
	int mode = 0;

	public GameObject normalPoint;
	public GameObject expertPoint;

	/// <summary>
	/// Prefabs loaded in SetListData; the white one marks a path into a slot with state 2, the
	/// black one into a slot with state 1.
	/// </summary>
	GameObject _whitePoint;
	GameObject _blackPoint;

	List<CareerDataSlot> careerDataList = new List<CareerDataSlot>();
	List<CareerDataList> chaptersObj = new List<CareerDataList>();
	List<GameObject> careerObj = new List<GameObject>();

	List<LevelData> careerModeDataList = new List<LevelData>();
	List<LevelData> careerExpertModeDataList = new List<LevelData>();
	public GameObject effectObj;
	GameObject obj;

	public void SetListData(List<LevelData> _careerModeDataList, List<LevelData> _carreerExpertLevelDataList){
        _whitePoint = Resources.Load("GameModeSelect/WhitePoint") as GameObject;
        _blackPoint = Resources.Load("GameModeSelect/BlackPoint") as GameObject;
		careerExpertModeDataList = _carreerExpertLevelDataList;
        careerModeDataList = _careerModeDataList;

		// Slots are gathered only once, from every child except the last five, so later repaints
		// reuse the same list instead of adding duplicates.
		if(careerObj.Count == 0){
			for(int i = 0; i < this.transform.childCount - 5; i++){
				careerObj.Add(this.transform.GetChild(i).gameObject);
			}
		}

		// A repaint keeps the mode shown: expert mode paints from the expert list.
		List<LevelData> shownList = mode == 1 ? careerExpertModeDataList : careerModeDataList;
		for(int i = 0; i < shownList.Count; i++){
			// levelSmallNum is the zero-based slot index; entries beyond the collected slots are
			// skipped.
			if(shownList[i].LevelChapter == ChapterNum && shownList[i].levelSmallNum < careerObj.Count){
				careerObj[shownList[i].levelSmallNum].GetComponent<CareerDataSlot>().
					SetData(ChapterNum, mode, shownList[i]);
			}
		}

		// ChapterNum * 6 - 1 is this chapter's last level, e.g. index 17 for chapter 3; once it is
		// passed (state 1) the expert toggle is enabled, and nothing here turns it back off.
		if(careerModeDataList[ChapterNum * 6 - 1].LevelState == 1){
			expertToggle.enabled = true;
		}

		// SetListData shows chapters 1 and 2 in every case; from chapter 3 on, the page is hidden
		// while the last level of the chapter two back is locked, e.g. chapter 4 with six slots
		// checks index 11. A hidden page skips SetData.
		if(ChapterNum > 2 && careerModeDataList[(ChapterNum - 2) * careerObj.Count - 1].LevelState == 0){
			this.gameObject.SetActive(false);
		}
		else{
			this.gameObject.SetActive(true);
			SetData(careerObj);
		}
	}


    /// <summary>
    /// Switches to normal mode with no unlock check.
    /// </summary>
    public void OnClickNormalModeButton() {
        mode = 0;
        for (int i = 0; i < careerModeDataList.Count; i++)
        {
            if (careerModeDataList[i].LevelChapter == ChapterNum && careerModeDataList[i].levelSmallNum < careerObj.Count)
            {
                careerObj[careerModeDataList[i].levelSmallNum].GetComponent<CareerDataSlot>().SetData(ChapterNum, mode, careerModeDataList[i]);
            }
        }
        SetData(careerObj);
    }

    public void OnClickExpertModeButton(){
        // Same gate as the toggle: the chapter's last normal level must be passed, otherwise the
        // mode stays as it was and only a notice appears.
        if(careerModeDataList[ChapterNum * 6 - 1].LevelState == 1){
            mode = 1;
            for (int i = 0; i < careerExpertModeDataList.Count; i++)
            {
                if (careerExpertModeDataList[i].LevelChapter == ChapterNum && careerExpertModeDataList[i].levelSmallNum < careerObj.Count)
                {
                    careerObj[careerExpertModeDataList[i].levelSmallNum].GetComponent<CareerDataSlot>().SetData(ChapterNum, mode, careerExpertModeDataList[i]);
                }
            }
            SetData(careerObj);

        }
       else{
			GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("UNLOCKEXPERTMODE", Language.chinese),false);
		}
    }

    void SetData(List<GameObject> _careerDataSlot)
    {
        // In expert mode the chapter counts as locked while its first slot's expert state is 0; in
        // normal mode, from chapter 2 on, it is locked while the previous chapter's last level is,
        // e.g. chapter 3 with six slots checks index 11.
        if (mode == 1){
            if (_careerDataSlot[0].GetComponent<CareerDataSlot>().levelExpertState == 0)
            {
                lockChapterObj.SetActive(true);
            }
            else{
                lockChapterObj.SetActive(false);
            }
        }
        else{
            if(ChapterNum >= 2 && careerModeDataList[(ChapterNum - 1) * careerObj.Count - 1].LevelState == 0){
                lockChapterObj.SetActive(true);
            }
            else{
                lockChapterObj.SetActive(false);
            }
        }

        Transform startTran = null;
        Transform endTran = null;

        if (mode == 1)
        {
            normalPoint.SetActive(false);
            expertPoint.SetActive(true);

            // Old dots go first; Unity defers Destroy to the end of the frame, so the children
            // keep their indices while this loop walks them.
            for(int i = 0; i < expertPoint.transform.childCount; i++){
                Transform tran = expertPoint.transform.GetChild(i);
                if (tran != null)
                {
                    Destroy(tran.gameObject);
                }
            }

            // For each pair of neighbouring slots, dots run from slot i toward slot i + 1; the
            // first slot with state 0 ends the whole path, so dots stop at the first locked level.
            for(int i = 0; i < _careerDataSlot.Count; i++){
                if(i + 1 < _careerDataSlot.Count){
                    if(_careerDataSlot[i + 1].GetComponent<CareerDataSlot>().levelExpertState != 0){
                        startTran = careerObj[i + 1].transform;
                        endTran = careerObj[i].transform;

                        Vector3 pStart = startTran.localPosition;
                        Vector3 pStop = endTran.localPosition;

                        Vector3 dir = pStart - pStop;
                        Vector3 dirUn = dir.normalized;

                        // Dots sit every 30 units from slot i, at most nine, until fewer than 30
                        // units remain: with slots 100 apart, dots go at 30 and 60, and 90 is
                        // dropped because only 10 remain.
                        for(int j = 1; j < 10; j++){
                            Vector3 v = dirUn * (30 * j) + pStop;
                            if (Vector3.Magnitude(pStart - v) >= 30)
                            {
                                if(_careerDataSlot[i + 1].GetComponent<CareerDataSlot>().levelExpertState == 2){
                                    // The dot colour follows the state of the slot the segment
                                    // leads into.
                                    whitePoint = Instantiate(_whitePoint) as GameObject;
                                }
                                else if(_careerDataSlot[i + 1].GetComponent<CareerDataSlot>().levelExpertState == 1){
                                    whitePoint = Instantiate(_blackPoint) as GameObject;
                                }
                                // Setting parent keeps the world scale, so the local scale is
                                // reset to one to match the container.
                                whitePoint.transform.parent = expertPoint.transform;
                                whitePoint.transform.localScale = Vector3.one;
                                whitePoint.transform.localPosition = v;
                            }
                            else{
                                break;
                            }
                        }
                    }
                    else{
                        break;
                    }
                }
                else{
                    break;
                }
            }
        }
        else if (mode == 0)
        {
            // Mirrors the expert branch but reads LevelState and fills normalPoint.
            normalPoint.SetActive(true);
            expertPoint.SetActive(false);

            for(int i = 0; i < normalPoint.transform.childCount; i++){
                Transform tran = normalPoint.transform.GetChild(i);
                if (tran != null)
                {
                    Destroy(tran.gameObject);
                }
            }

            for(int i = 0; i < _careerDataSlot.Count; i++){
                if(i + 1 < _careerDataSlot.Count){
                    if(_careerDataSlot[i + 1].GetComponent<CareerDataSlot>().LevelState != 0){
                        startTran = careerObj[i + 1].transform;
                        endTran = careerObj[i].transform;

                        Vector3 pStart = startTran.localPosition;
                        Vector3 pStop = endTran.localPosition;

                        Vector3 dir = pStart - pStop;
                        Vector3 dirUn = dir.normalized;

                        for(int j = 1; j < 10; j++){
                            Vector3 v = dirUn * (30 * j) + pStop;
                            if (Vector3.Magnitude(pStart - v) >= 30)
                            {
                                if(_careerDataSlot[i + 1].GetComponent<CareerDataSlot>().LevelState == 2){
                                    whitePoint = Instantiate(_whitePoint) as GameObject;
                                }
                                else if(_careerDataSlot[i + 1].GetComponent<CareerDataSlot>().LevelState == 1){
                                    whitePoint = Instantiate(_blackPoint) as GameObject;
                                }
                                whitePoint.transform.parent = normalPoint.transform;
                                whitePoint.transform.localScale = Vector3.one;
                                whitePoint.transform.localPosition = v;
                            }
                            else{
                                break;
                            }
                        }
                    }
                    else{
                        break;
                    }
                }
                else{
                    break;
                }
            }
        }
    }
}
