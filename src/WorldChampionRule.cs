using UnityEngine;

public class WorldChampionRule : DialogParent {

	// Use this for initialization
	void Start () {
        // Start runs once per object, so this is set only on the first showing. Each close clears
        // it.
        GeneralUtil.isButtonClick = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
        {
            OnClickCloseButton();
        }
	}

    public void OnClickCloseButton()
    {
        this.gameObject.SetActive(false);
        GeneralUtil.isButtonClick = false;
    }
}
