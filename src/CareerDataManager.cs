/*
 * Hosts the career map's chapter pages and scrolls the page strip through a SpringPanel target. It
 * loads the normal and expert level lists into static fields that the slots also read, then pushes
 * them to every chapter page. Pages are 1280 units apart with chapter 1 at x = -100, so chapter n
 * sits at -100 - 1280 * (n - 1). ButtonActive runs every frame and shows or hides the left and
 * right buttons from that target. Until the first button press, it also keeps pinning the target
 * to the stored chapter.
 */
using UnityEngine;
using System.Collections.Generic;
public class CareerDataManager : MonoBehaviour
{
    /// <summary>
    /// Set on each enable; slots reach the panel and the lists through it.
    /// </summary>
    public static CareerDataManager instance;

    public GameObject unLockObj;

	public UIGrid careerGrid;
    public UIPanel careerPanel;
    public Vector3 careerPanelPos;
    public Vector3 careerPanelTargetPos;

	int careerType;
	int chapter;

    public UIButton leftButton;
    public UIButton rightButton;
    bool isTag;
	public GameObject[] signObj;
    void OnEnable(){
        instance = this;
        // The stored chapter counts from 1; chapters 1 and 10 hide the button that would leave the
        // strip.
        chapter = PlayerPrefs.GetInt("LevelChapter", 1);
		if(chapter == 1){
			leftButton.gameObject.SetActive(false);
		}
		if(chapter == 10)
		{
			rightButton.gameObject.SetActive(false);
		}
        isTag = true;
        ButtonActive();
    }

	void Start(){
		int mapLevel = PlayerPrefs.GetInt("SmallLevel",0);
		for(int i = 0; i < signObj.Length; i++){
			signObj[i].SetActive(false);
		}
		// An isSign of 0 shows the marker once, on the stored level of the stored chapter, and is
		// then set back to 1.
		if(PlayerPrefs.GetInt("isSign",1) == 0){
			signObj[chapter-1].SetActive(true);
			signObj[chapter-1].transform.localPosition = careerGrid.transform.GetChild(chapter-1).GetChild(mapLevel-1).localPosition;
			PlayerPrefs.SetInt("isSign",1);
		}
        SetAllLevelMessage();      
    }

	/// <summary>
	/// Static so that CareerDataSlot.PayResult reads the same lists; each SetAllLevelMessage call
	/// replaces them.
	/// </summary>
	public static List<LevelData> careerModeDataList = new List<LevelData>();
	public static List<LevelData> careerExpertDataList = new List<LevelData>();
    public void SetAllLevelMessage(){
        // careerType is never assigned in this class, so it stays 0.
        careerModeDataList = LevelDataHelper.getLevelDataList(careerType, "CommonLevelDataTable");
        careerExpertDataList = LevelDataHelper.getExpertCareerLevelDataList();
		for(int i = 0; i < careerGrid.transform.childCount; i++){
			careerGrid.transform.GetChild(i).GetComponent<CareerDataList>().SetListData(careerModeDataList, careerExpertDataList);
		}
	}

    void Update(){
        ButtonActive();
    }

    public void ButtonActive()
    {
        if (careerPanel.GetComponent<SpringPanel>() != null)
        {
            if (isTag)
            {
                careerPanel.GetComponent<SpringPanel>().enabled = true;
                float x = careerPanel.GetComponent<SpringPanel>().target.x;
                x = -100 - 1280 * (chapter - 1);
                careerPanel.GetComponent<SpringPanel>().target = new Vector3(x, 0, 0);
            }
            // -11620 is the target of chapter 10, the last page.
            if (careerPanel.GetComponent<SpringPanel>().target.x <= -11620)
            {
                rightButton.gameObject.SetActive(false);
                leftButton.gameObject.SetActive(true);
            }
            else
            {
                // The target gives a zero-based page p = (x + 100) / -1280, and p * 6 - 1, clamped
                // into the list, is the last level of the previous chapter: chapter 3's target
                // -2660 gives p = 2 and index 11. The right button shows only past page 0 while
                // that level is not locked.
                int a = (int)(careerPanel.GetComponent<SpringPanel>().target.x+100) / -1280 * 6 - 1;
                if(a < 0){
                    a = 0;
                }
                else if(a >= careerModeDataList.Count){
                    a = careerModeDataList.Count - 1;
                }
                if ((int)(careerPanel.GetComponent<SpringPanel>().target.x+100) / -1280 != 0 && careerModeDataList[a].LevelState != 0)
                {
                    rightButton.gameObject.SetActive(true);
                }
                else
                {
                    rightButton.gameObject.SetActive(false);
                }
            }
            // The first page overrides the check above and shows the right button.
            if (careerPanel.GetComponent<SpringPanel>().target.x > -1380)
            {
                leftButton.gameObject.SetActive(false);
                rightButton.gameObject.SetActive(true);
            }
            else
            {
                leftButton.gameObject.SetActive(true);
            }
            // Colliders are re-enabled when the target lands exactly on a page.
            if ((careerPanel.GetComponent<SpringPanel>().target.x + 100) % 1280 == 0)
            {
                leftButton.GetComponent<BoxCollider>().enabled = true;
                rightButton.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    public void OnClickLeftButton()
    {
        isTag = false;
        careerPanel.GetComponent<SpringPanel>().enabled = true;
        float x = careerPanel.GetComponent<SpringPanel>().target.x;
        if (careerPanel.GetComponent<SpringPanel>().target.x <= -1380)
        {
            x += 1280;
            careerPanel.GetComponent<SpringPanel>().target = new Vector3(x, 0, 0);
        }
    }

    public void OnClickRightButton()
    {
        isTag = false;
        careerPanel.GetComponent<SpringPanel>().enabled = true;

        float x = careerPanel.GetComponent<SpringPanel>().target.x;

        int a = (int)(careerPanel.GetComponent<SpringPanel>().target.x+100) / -1280 * 6 - 1;
        if (a < 0)
        {
            a = 0;
        }
        else if (a >= careerModeDataList.Count)
        {
            a = careerModeDataList.Count - 1;
        }

        // Same index as in ButtonActive: on chapter 2 (target -1380) it checks index 5 before
        // moving one page right.
        if (careerModeDataList[a].LevelState != 0)
        {
            x -= 1280;
            careerPanel.GetComponent<SpringPanel>().target = new Vector3(x, 0, 0);
        }
    }
}
